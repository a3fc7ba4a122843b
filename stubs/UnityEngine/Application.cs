// Engine stand-in for Application: scene loading, the data folder, the device language, links and quitting.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The name of the scene loaded last.</summary>
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "engine-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The language of the current UI culture, Unknown when it names none.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string english = CultureInfo.CurrentUICulture.EnglishName.Split(' ', '(')[0];
				return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(int index) => EngineHost.LoadScene(index);

		public static void LoadLevel(string name) => EngineHost.LoadScene(name);

		public static AsyncOperation LoadLevelAdditiveAsync(int index) => EngineHost.LoadSceneAdditiveAsync(index);

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}
}
