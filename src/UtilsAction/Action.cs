/*
 * Builds frame-by-frame animations as Unity coroutine enumerators that yield null once per frame.
 * Each BaseAction subclass keeps its own progress and advances one frame per Step, usually by
 * Time.deltaTime. RunAction, both Sequence overloads and Mix poll IsDone and Step on these
 * actions. The other static methods move, rotate or wait on their own, with no action objects. No
 * action resets its progress after it finishes.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
namespace UtilsAction
{
	public class Action
	{
		public Action()
		{
			
		}

		/// <summary>
		/// Steps once per frame until the action reports done. An action that is already done
		/// yields nothing.
		/// </summary>
		public static IEnumerator RunAction(BaseAction act)
		{
			while(!act.IsDone())
			{
				act.Step();
				yield return null;
			}
		}

		/// <summary>
		/// When act1 finishes, act2 takes its first Step in that same frame.
		/// </summary>
		public static IEnumerator Sequence(BaseAction act1,BaseAction act2)
		{
			while(!act1.IsDone())
			{
				act1.Step();
				if(act1.IsDone())
				{
					act2.Step();
					yield return null;
				}	
				
					yield return null;
				
			}
		
			while(!act2.IsDone())
			{
				act2.Step();
				yield return null;
			}

			yield return null;
			
		}

		/// <summary>
		/// The next action takes its first Step in the same frame the current one finishes, and the
		/// inner loop then keeps stepping it.
		/// </summary>
		public static IEnumerator Sequence(params BaseAction [] actions)
		{
			int i = 0;
			while(i < actions.Length)
			{
				BaseAction act = actions[i];
				while(!act.IsDone())
				{
					act.Step();
					if(act.IsDone() && (i+1) < actions.Length)
					{
						act = actions[i+1];
						act.Step();
					}
					yield return null;
				}
				i++;
			}
			yield return null;			
		}

		/// <summary>
		/// Uses unscaled real time, so changing Time.timeScale does not stretch the wait. The
		/// optional callback runs once at the end.
		/// </summary>
		public static IEnumerator WaitForRealSeconds(float time, UnityAction action = null)
		{
			float start = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
			if(action != null)
				action();
		}


		/// <summary>
		/// Steps both actions every frame until both are done, so the shorter one keeps getting
		/// Steps while the longer one finishes.
		/// </summary>
		public static IEnumerator Mix(BaseAction act1,BaseAction act2)
		{
			while(!act1.IsDone() || !act2.IsDone())
			{
				act1.Step();
				act2.Step();
				yield return null;
			}
		}

		/// <summary>
		/// Lerps from the current position with a growing fraction, so the motion eases out. Lerp
		/// clamps at 1, so the last frame snaps to toPosition. With time 0.5, percent grows by 2 ×
		/// deltaTime each frame.
		/// </summary>
		public static IEnumerator MoveTo(Transform origin , Vector3 toPosition , float time)
		{
			float percent = 0;
			float speed = 1/time;
			
			while(percent < 1)
			{
				percent += speed * Time.deltaTime;
				origin.position = Vector3.Lerp( origin.position , toPosition , percent );
				yield return null;
			}
		}

		/// <summary>
		/// Starts from fromAngle, not from the transform's current rotation, and lerps local Euler
		/// angles component by component.
		/// </summary>
		public static IEnumerator RotateTo( Transform origin , Vector3 fromAngle , Vector3 toAngle , float time)
		{
			float percent = 0;
			float speed = 1/time;
			Vector3 currentAngle = fromAngle;
			
			while(percent < 1)
			{
				percent += speed * Time.deltaTime;
				currentAngle = Vector3.Lerp( currentAngle , toAngle , percent );
				origin.localEulerAngles = currentAngle;
				yield return null;
			}
		}

		public static IEnumerator RotateAround(Transform origin , Vector3 point , Vector3 axis , float angle , float duration)
		{
			float elapsed = 0;
			float angleAcc = 0;

			while(elapsed <= duration)
			{
				// Each frame turns deltaTime/duration of the total angle, capped so the running
				// total never passes the target: Min for positive angles, Max for negative.
				// Example: angle 90, duration 1 and deltaTime 0.1 give 9 degrees a frame.
				float da = angle > 0 ? Mathf.Min(angle-angleAcc,Time.deltaTime/duration*angle) : Mathf.Max(angle-angleAcc,Time.deltaTime/duration*angle);
				origin.RotateAround(point,axis,da );
				angleAcc += da;
				elapsed += Time.deltaTime;
				yield return null;
			}
		}

	}

	public class BaseAction
	{
		public BaseAction()
		{
		}

		public virtual bool IsDone()
		{
			return false;
		}
		
		public virtual void Step()
		{
		}
	}

	/// <summary>
	/// Calls the delegate on its first Step and reports done from then on.
	/// </summary>
	public class Function : BaseAction
	{
		private FuncDelegate func;
		private bool isDone;
		public Function(FuncDelegate func)
		{
			this.func = func;
		}

		public override bool IsDone()
		{
			return isDone;
		}
		
		public override void Step()
		{
			func();
			isDone = true;
		}
		
	}

	/// <summary>
	/// Counts the remaining time down by deltaTime, so a time of zero or less is done before any
	/// Step.
	/// </summary>
	public class DelayTime : BaseAction
	{
		private float time;
		public DelayTime(float time)
		{
			this.time = time;
		}
		
		public override bool IsDone ()
		{
			return time <= 0;
		}
		
		public override void Step ()
		{
			time -= Time.deltaTime;
		}
	}

	public class FadeIn : BaseAction
	{
		private Material target;
		private float speed;
		private Color color;

		/// <summary>
		/// Makes the material fully transparent at once, before the first Step, and keeps its RGB.
		/// </summary>
		public FadeIn(Material mat, float time)
		{
			target = mat;
			color = target.color;
			color.a = 0;
			target.color = color;
			speed = 1/time;
		}

		public override bool IsDone()
		{
			return color.a==1;
		}

		public override void Step ()
		{
			if(color.a < 1)
			{
				color.a += Time.deltaTime*speed;
				// Clamping to exactly 1 lets the equality test in IsDone succeed.
				if(color.a > 1)
					color.a = 1;
				target.color = color;
			}
		}
	}

	public class FadeInShader : BaseAction
	{
		private Material target;
		private float speed;
		private float alpha;
		
		public FadeInShader(Material mat, float time)
		{
			target = mat;
			alpha = 0;
			// Sets the _Alpha shader float to zero at construction.
			target.SetFloat("_Alpha",alpha);
			speed = 1/time;
		}
		
		public override bool IsDone()
		{
			return alpha==1;
		}
		
		public override void Step ()
		{
			if(alpha < 1)
			{
				alpha += Time.deltaTime*speed;
				if(alpha > 1)
					alpha = 1;
				target.SetFloat("_Alpha",alpha);
			}
		}
	}

	public class FadeOut : BaseAction
	{
		private Material target;
		private float speed;
		private Color color;
		
		public FadeOut(Material mat, float time)
		{
			target = mat;
			color = target.color;
			// Speed is the starting alpha divided by time, so a half-transparent material still
			// reaches 0 in time seconds.
			speed = color.a/time;
		}
		
		public override bool IsDone()
		{
			return target.color.a == 0;
		}
		
		public override void Step ()
		{
			if(color.a > 0)
			{
				color.a -= Time.deltaTime*speed;
				if(color.a < 0)
					color.a = 0;
				target.color = color;
			}
		}
	}

	/// <summary>
	/// Base for actions driven by a percent that runs from 0 to 1. Derived Step methods advance it.
	/// </summary>
	public class ActionSmooth : BaseAction
	{
		protected Transform target;
		protected float percent;
		protected float speed;
		public ActionSmooth()
		{
		}

		public override bool IsDone()
		{
			return percent >= 1;
		}
		
		public override void Step()
		{
		}
	}

	public class MoveTo : ActionSmooth
	{
		private Vector3 toPosition;
		private Vector3 axis;
		private bool physic;
		private float elapsed;
		private float time;

		/// <summary>
		/// With physic set, it lerps like the MoveTo coroutine. Otherwise it moves at a constant
		/// speed along axis, taking the distance on the first matching component and dividing by
		/// time. Example: x from 0 to 10 over 2 seconds gives speed 5.
		/// </summary>
		public MoveTo(Transform origin , Vector3 toPosition , float time , bool physic, Vector3 axis)
		{
			this.physic = physic;
			this.axis = axis;

			if(physic)
				speed = 1/time;
			else
			{
				if(axis.z > 0)
					speed = (toPosition.z - origin.position.z) / time;
				else if(axis.x != 0)
					speed = (toPosition.x - origin.position.x) / time;
				else if(axis.y > 0)
					speed = (toPosition.y - origin.position.y) / time;

				// Kept positive because the sign of the motion comes from axis.
				speed *= speed<0 ? -1:1;
				this.time = time;
				elapsed = 0;


			}
			target = origin;
			this.toPosition = toPosition;
		}

		public override bool IsDone()
		{
			if(physic)
				return percent >= 1;
			else
				return elapsed > time;
		}

		public override void Step()
		{
			if(physic)
			{
				if(percent < 1)
				{
					percent += speed * Time.deltaTime;
					target.position = Vector3.Lerp( target.position , toPosition , percent );
				}
			}
			else
			{
				if(elapsed <= time)
				{
					target.position += speed * Time.deltaTime * axis;
					elapsed += Time.deltaTime;
					// Snaps to toPosition once time runs out or the position passes the target
					// along the axis, which removes overshoot from a long frame.
					if( elapsed > time || 
						(axis.z > 0 && target.position.z > toPosition.z) || 
						(axis.y > 0 && target.position.y > toPosition.y) ||
						(axis.x > 0 && target.position.x > toPosition.x)	||
						(axis.x < 0 && target.position.x < toPosition.x)	)
					{
						target.position = toPosition;
					}
					
				}
			}
		}
	}
}
