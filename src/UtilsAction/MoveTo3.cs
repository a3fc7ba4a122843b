/*
 * Moves the target toward a goal in one of two modes. In physic mode, percent rises by
 * deltaTime/time and the position lerps from where it is now toward the goal. Otherwise the target
 * moves along z only at a constant signed speed.
 */
using UnityEngine;

namespace UtilsAction
{
	public class MoveTo3 : ActionSmooth
	{
		Vector3 toPosition;
		bool physic;
		float elapsed;
		float time;
		public MoveTo3(Transform origin, Vector3 toPosition, float time, bool physic) : base()
		{
			this.physic = physic;
			if (physic)
			{
				this.speed = 1.0f / time;
			}
			else
			{
				// The speed is signed; for example, going from z 0 to 3 over 1.5 s gives 2 units
				// per second. Equal z values give a speed of 0, so the position never snaps and
				// only time ends the action.
				speed = (toPosition.z - origin.position.z)/time;
				this.time = time;
				elapsed = 0;		
			}	

			this.target = origin;
			this.toPosition = toPosition;
		}

		public override bool IsDone ()
		{
			if (physic)
			{
				return percent >= 1;
			}
			else
			{
				// Ends only once elapsed strictly exceeds time.
				return elapsed > time;
			}

		}
	
		public override void Step()
		{
			if (physic)
			{
				if (percent < 1)
				{
					percent += speed * Time.deltaTime;	
				

					target.position = Vector3.Lerp(target.position, toPosition, percent);
				}
			}
			else
			{
					if (elapsed <= time)
					{
						target.position += new Vector3(0, 0, speed * Time.deltaTime);
						// Snaps once z passes the goal in the direction of motion, forward or back.
						if ((target.position.z - toPosition.z) * speed > 0)
						{
							target.position = toPosition;
						}
						elapsed += Time.deltaTime;
					}
			}

		}
	}
}
