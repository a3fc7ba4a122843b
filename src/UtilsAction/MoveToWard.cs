/*
 * Moves straight toward a fixed point at a constant speed. The speed is distance over time,
 * computed once. MoveTowards keeps each step from overshooting, and the position snaps to the goal
 * on the frame elapsed passes time.
 */
using UnityEngine;

namespace UtilsAction
{
	public class MoveToWard : ActionSmooth
	{
		Vector3 toPosition;
		float elapsed;
		float time;
		public MoveToWard(Transform origin, Vector3 toPosition, float time) : base()
		{
			this.time = time;
			this.target = origin;
			this.toPosition = toPosition;
			elapsed = 0;
			// For example, a distance of 4 over 2 s gives 2 units per second.
			speed = Vector3.Distance(toPosition, origin.position) / time;
		}

		public override bool IsDone()
		{
			return elapsed > time;

		}

		public override void Step()
		{

			if (elapsed <= time)
			{
				elapsed += Time.deltaTime;

				if (elapsed > time)
				{
					target.position = toPosition;
				}
				else
				{
					target.position = Vector3.MoveTowards(target.position, toPosition, speed * Time.deltaTime);
				}
			}

		}
	}
}
