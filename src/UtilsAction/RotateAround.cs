/*
 * Rotates the target about a point and axis through a total angle spread over duration. Each step
 * is proportional to deltaTime and clamped to the angle left, so the accumulated angle never
 * passes the total.
 */
using UnityEngine;

namespace UtilsAction
{
	public class RotateAround : ActionSmooth
	{
		float elapsed;
		float angleAcc;
		float deltaAngle;
		float angle;
		float duration;
		Vector3 axis;
		Vector3 point;
		public RotateAround(Transform origin, Vector3 point, Vector3 axis, float angle, float duration)
		{
			target = origin;
			this.duration = duration;
			this.point = point;
			this.axis = axis;
			this.angle = angle;
			// elapsed is still 0 here, so percent starts at 0.
			percent = elapsed/duration;

		}

		public override bool IsDone ()
		{
			return elapsed > duration;
		}

		public override void Step ()
		{
			if (elapsed <= duration)
			{
				// For example, with angle 90 and duration 1, frames of 0.4 s turn 36, then 36,
				// then min(18, 36) = 18. Negative angles use Max for the same clamp.
				deltaAngle = angle > 0 ? Mathf.Min((angle - angleAcc),  Time.deltaTime/duration * angle)
				                       : Mathf.Max((angle - angleAcc), Time.deltaTime/duration * angle);

				target.RotateAround(point, axis, deltaAngle);
				angleAcc += deltaAngle;
				elapsed += Time.deltaTime;
			}
		}

	}
}
