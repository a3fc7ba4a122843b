using UnityEngine;

/// <summary>
/// Calls out of the game: closing the app and opening the page on Facebook.
/// </summary>
public class Utils
{
	public static void FinishActivity()
	{
		Application.Quit();
	}

	/// <summary>
	/// Opens the page in the browser by its name; the page id is what the Facebook app would take.
	/// </summary>
	public static void OpenFacebook(string id, string name)
	{
		Application.OpenURL("https://www.facebook.com/" + name);
	}
}
