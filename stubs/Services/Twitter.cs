// Stand-in for the phone's native share sheet (Twitter plugin): the share is logged with its message
// and image.
using UnityEngine;

public static class Twitter
{
	public enum ServiceType
	{
		Twitter
	}

	public static void Tweet(ServiceType service, string message, string imagePath, float delay, int flags)
	{
		Debug.Log("Share (" + service + "): " + message + " [" + imagePath + "]");
	}
}
