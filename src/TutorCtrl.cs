using UnityEngine;

/// <summary>
/// The "How to play" run: shows the tap hint when the cube reaches the turn and hands the taps back
/// to PlayGame as SUCCESS_TAP_TUTOR. The cube waits while the hint shows.
/// </summary>
public class TutorCtrl : MonoBehaviour
{
	public GameObject tapHint;

	bool isCubeStarted;

	public bool IsPrepareShow
	{
		get { return TempSetting.IsStartBattleFromTutor; }
	}

	public bool IsShowing
	{
		get { return tapHint.activeSelf; }
	}

	void OnEnable()
	{
		EventManager.StartListening("REQUEST_TAP_TUTOR", OnRequestTapTutor);
	}

	void OnDisable()
	{
		EventManager.StopListening("REQUEST_TAP_TUTOR", OnRequestTapTutor);
	}

	public void CheckToShow()
	{
		tapHint.SetActive(true);
	}

	/// <summary>
	/// The first tap starts the cube. Later taps count only while the hint shows, and that one ends
	/// the tutorial.
	/// </summary>
	void OnRequestTapTutor(EventManager.EventParams param)
	{
		if (IsShowing)
		{
			tapHint.SetActive(false);
			TempSetting.IsStartBattleFromTutor = false;
		}
		else if (isCubeStarted)
		{
			return;
		}
		isCubeStarted = true;
		EventManager.TriggerEvent("SUCCESS_TAP_TUTOR", param);
	}
}
