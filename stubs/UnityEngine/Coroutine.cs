// Engine stand-in for Coroutine: a routine the engine steps once a frame while what it yielded is not over.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		/// <summary>A yielded IEnumerator runs nested on top of the one that yielded it.</summary>
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		double resumeAt;
		internal int steppedFrame = -1;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		/// <summary>null (or any other value) waits one frame, WaitForSeconds scaled time, a Coroutine or AsyncOperation its end.</summary>
		internal bool Ready
		{
			get
			{
				if (waitingFor is WaitForSeconds)
					return Time.now + 1e-5 >= resumeAt;
				if (waitingFor is Coroutine c)
					return c.done;
				if (waitingFor is AsyncOperation op)
					return op.isDone;
				return true;
			}
		}

		/// <summary>Runs to the next yield; an exception ends the coroutine and is logged.</summary>
		internal void Step()
		{
			steppedFrame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					done = true;
					Debug.LogException(e);
					return;
				}
				if (done)
					return;
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				waitingFor = top.Current;
				if (waitingFor is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (waitingFor is WaitForSeconds wait)
					resumeAt = Time.now + wait.seconds;
				return;
			}
		}
	}
}
