using UnityEngine;
using System.IO;

/// <summary>
/// Keeps a picture of the screen for sharing: Capture draws the main camera into a screen-sized
/// texture, Save writes that picture as a PNG under the data folder.
/// </summary>
public class ScreenCapture
{
	private static RenderTexture renderTexture = null;

	public static void LazyInitRenderTexture()
	{
		if (renderTexture == null)
		{
			renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
		}
	}

	public static void Capture()
	{
		LazyInitRenderTexture();
		Camera camera = Camera.main;
		camera.targetTexture = renderTexture;
		camera.Render();
		camera.targetTexture = null;
	}

	/// <summary>
	/// Writes the last capture to persistentDataPath/fileName and gives its full path.
	/// </summary>
	public static bool Save(string fileName, out string path)
	{
		LazyInitRenderTexture();
		path = Path.Combine(Application.persistentDataPath, fileName);
		Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);
		RenderTexture.active = renderTexture;
		texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
		texture.Apply();
		RenderTexture.active = null;
		File.WriteAllBytes(path, texture.EncodeToPNG());
		return true;
	}
}
