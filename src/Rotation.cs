/*
 * Turns a transform around a pivot by a set angle spread over a duration, one Step per frame after
 * Start.
 */
using UnityEngine;

public class Rotation {

	private Transform target;
	private Vector3 pivot;
	private Vector3 axis;
	private float deltaAngle;
	private float duration;
	private float angleCounter;

	private bool isDone = true;

	public void Start(Transform target, Vector3 pivot, Vector3 axis, float deltaAngle, float duration) {
		this.target = target;
		this.pivot = pivot;
		this.axis = axis;
		this.deltaAngle = deltaAngle;
		this.duration = duration;
		this.angleCounter = 0;
		isDone = false;
	}

	public void Step() {
		if(!isDone) {
			float d = deltaAngle / duration * Time.deltaTime;
			if(Mathf.Abs(angleCounter + d) > Mathf.Abs(deltaAngle)) {
				// The last step takes only the remainder: with 90 degrees, 3.6 per step and 88.2
				// done, d becomes 1.8.
				d = deltaAngle - angleCounter;
				isDone = true;
			}
			angleCounter += d;
			target.RotateAround(pivot, axis, d);
		}
	}

	public bool IsDone {
		get {
			return isDone;
		}
	}

	public float DeltaAngle {
		get {
			return deltaAngle;
		}
	}
}
