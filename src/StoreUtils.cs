using UnityEngine;

/// <summary>
/// Opens the app's page in the phone's app store, e.g. for rating.
/// </summary>
public class StoreUtils
{
	public static void openStore(string packageName)
	{
		Application.OpenURL("market://details?id=" + packageName);
	}
}
