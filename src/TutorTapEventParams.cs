/// <summary>
/// Sent with REQUEST_TAP_TUTOR and SUCCESS_TAP_TUTOR: whether the tap was the right one.
/// </summary>
public class TutorTapEventParams : EventManager.EventParams
{
	public bool isTapRight;
	public TutorTapEventParams(bool tapRight)
	{
		isTapRight = tapRight;
	}
}
