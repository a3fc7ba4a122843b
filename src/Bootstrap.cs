using UnityEngine;

public class Bootstrap : MonoBehaviour
{
	private static bool initialized = false;

	void Awake ()
	{
		if (!initialized)
		{
			EventManager.Initialize();	
			GameSound.Initialize();
			Localizer.Initialize();
			Billing.Initialize();
			Screw.Heyzap.Start();
			GameCenter.Authentication();
			ScreenCapture.LazyInitRenderTexture();

			Application.targetFrameRate = 60; // do not move this line OR THE SAMSUNG S5 WILL BLOW UP IOS WILL JUST IGNORE IT (⌐■_■)

			initialized = true;
		}
	}
	
	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			GiftCounter.ScheduleNotification();
			#if !UNITY_EDITOR
			Settings.Save();
			PlayerPrefs.Save();
			#endif
		}
		else
		{
			Notifications.Clear (Notifications.NotificationId.Gift);
		}
	}

	public void OnNativeMessage(string msg)
	{
		Debug.Log("OnNativeMessage - " + msg);
		EventManager.TriggerEvent("ON_NATIVE_MESSAGE", new EventManager.NativeMessageEventParams(msg));
	}

}
