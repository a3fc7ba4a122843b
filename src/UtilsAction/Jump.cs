/*
 * Moves the target along a jump path computed by Jump3D, adding each frame's offset. When the jump
 * point reaches width, it snaps to the start plus width along world z.
 */
using UnityEngine;

namespace UtilsAction
{
	public class Jump : ActionSmooth
	{
		Jump3D jump;
		Vector3 posOrigin;
		int width;
		public Jump(Transform origin, Vector3 direct, int width, float height, float speed)
		{
			target = origin;
			this.width = width;
			posOrigin = origin.position;
			jump = new Jump3D();
			jump.SetJumpSize (width, height);
			jump.SetSpeed (speed);
			jump.Start (direct);
		}

		public override bool IsDone ()
		{
			return jump.IsDone ();
		}

		public override void Step ()
		{
			if (jump.GetJumpPoint().x < jump.GetWidth()) {
				var p = jump.Step (Time.deltaTime);
				// On the final frame the position is set outright, which drops any drift left over
				// from summing the steps.
				if (jump.GetJumpPoint().x >= width)
				{
					target.position = posOrigin + new Vector3(0,0, width);
				}
				else target.position += p;
			}

		}

	}
}
