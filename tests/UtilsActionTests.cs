// UtilsAction: actions stepped once a frame by a coroutine bring their target to the end value
// when their time is up.
using System.Collections;
using UnityEngine;
using UtilsAction;
using Xunit;

public class UtilsActionTests
{
	/// <summary>
	/// An empty component whose only use is to host StartCoroutine on the target's own GameObject.
	/// </summary>
	public class Runner : MonoBehaviour
	{
	}

	static Transform Target(Vector3 position)
	{
		Fresh.Start();
		Transform target = new GameObject("target").transform;
		target.position = position;
		return target;
	}

	static void Run(Transform target, IEnumerator routine)
	{
		target.gameObject.AddComponent<Runner>().StartCoroutine(routine);
	}

	[Theory]
	[InlineData("MoveTo", 0.5f)]
	[InlineData("MoveTo3", 0.5f)]
	[InlineData("MoveTo3Back", 0.5f)]
	[InlineData("MoveToWard", 0.25f)]
	public void AMoveLandsOnItsEndAfterItsTime(string kind, float time)
	{
		Transform t = Target(Vector3.zero);
		// Only MoveTo travels along x; MoveTo3Back ends at z -3, and the other kinds end at z +3.
		Vector3 end = kind == "MoveTo" ? new Vector3(3, 0, 0) : new Vector3(0, 0, kind == "MoveTo3Back" ? -3 : 3);
		// The cast on the last branch gives the nested conditional the common type BaseAction.
		BaseAction move = kind == "MoveTo" ? new MoveTo(t, end, time, false, Vector3.right) : kind == "MoveToWard" ? new MoveToWard(t, end, time) : (BaseAction)new MoveTo3(t, end, time, false);
		Run(t, Action.RunAction(move));

		// Halfway through, the target must still be more than 0.5 from its end. The next step runs
		// 0.05 past the full time before arrival and IsDone are expected.
		Fresh.Frames(time / 2);
		Assert.True(Vector3.Distance(end, t.position) > 0.5f);
		Fresh.Frames(time / 2 + 0.05f);
		Fresh.Near(end, t.position);
		Assert.True(move.IsDone());
	}

	[Fact]
	public void ARollTurnsAboutItsEdgeOntoTheNextCellThenRunsTheNextAction()
	{
		Transform t = Target(new Vector3(0, 0.5f, 0));
		bool after = false;
		// The centre sits 0.5 above the pivot's edge. Turning it -90° about z carries the offset
		// (-0.5, 0.5) to (0.5, 0.5), so the centre lands at (1, 0.5, 0) and up becomes right.
		Run(t, Action.Sequence(new RotateAround(t, new Vector3(0.5f, 0, 0), Vector3.forward, -90, 0.22f), new Function(() => after = true)));

		// At 0.1 s the 0.22 s roll is still running, so the Function must not have fired yet. By
		// 0.3 s the sequence has moved on and run it.
		Fresh.Frames(0.1f);
		Assert.False(after);
		Fresh.Frames(0.2f);
		Assert.True(after);
		Fresh.Near(new Vector3(1, 0.5f, 0), t.position);
		Fresh.Near(Vector3.right, t.up);
	}

	[Fact]
	public void AJumpArcsAndLandsWidthCellsAhead()
	{
		Transform t = Target(new Vector3(0, 0.5f, 0));
		Run(t, Action.RunAction(new Jump(t, Vector3.forward, 3, 2, 3 / 0.44f)));

		// At 0.22 s the target must be above y 2. By 0.52 s it must be back at its start height,
		// three units along forward.
		Fresh.Frames(0.22f);
		Assert.True(t.position.y > 2);
		Fresh.Frames(0.3f);
		Fresh.Near(new Vector3(0, 0.5f, 3), t.position);
	}

	[Theory]
	[InlineData(2f)]
	[InlineData(0.5f)]
	public void AScaleReachesItsSizeAfterItsTime(float scale)
	{
		Transform t = Target(Vector3.zero);
		Run(t, Action.RunAction(new ScaleTo(t, scale, Vector3.right, 0.5f)));

		Fresh.Frames(0.6f);
		// Scaling along Vector3.right changes only x, so y and z stay 1, within 0.04.
		Fresh.Near(new Vector3(scale, 1, 1), t.localScale, 0.04f);
	}

	[Fact]
	public void ARotateReachesItsAngleAfterItsTime()
	{
		Transform t = Target(Vector3.zero);
		Run(t, Action.RunAction(new RotateTo(t, new Vector3(0, 90, 0), 0.5f)));

		Fresh.Frames(0.6f);
		Fresh.Near(new Vector3(0, 90, 0), t.localEulerAngles);
	}

	[Fact]
	public void ARealTimeWaitRunsOutWhileTimeIsStopped()
	{
		Transform t = Target(Vector3.zero);
		bool done = false;
		// With timeScale at 0, done must still be false after 1.4 s and true after 1.6 s.
		Time.timeScale = 0;
		Run(t, Action.WaitForRealSeconds(1.5f, () => done = true));

		Fresh.Frames(1.4f);
		Assert.False(done);
		Fresh.Frames(0.2f);
		Assert.True(done);
	}
}
