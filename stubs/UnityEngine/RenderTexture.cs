// Engine stand-in for RenderTexture: a camera target; holds only the colour its camera last cleared it to.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		/// <summary>Where ReadPixels reads from; null is the screen.</summary>
		public static RenderTexture active { get; set; }

		internal Color clearColor = Color.black;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}
}
