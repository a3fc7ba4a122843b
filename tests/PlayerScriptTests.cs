// PlayerScript in the game scene: a tap starts the roll, each change of direction scores a point,
// the step quickens every 10 points, a block breaks the cube, the edge of the board drops it, a
// spring flag makes it jump, a flag reused after a mask loses the mask's width.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerScriptTests
{
	/// <summary>The tap a player makes when the cube has rolled into a cell the path leaves in another direction.</summary>
	internal static bool MustTap(PlayerScript p)
	{
		// r is the row and c the column counted from Global.wallLeft. The next cell is one row
		// ahead when going straight, otherwise one column left or right.
		int r = (int)p.lastCell.z, c = (int)(p.lastCell.x - Global.wallLeft);
		if (p.direct == PlayerScript.Direct.STRAIGHT)
			r++;
		else
			c += p.direct == PlayerScript.Direct.LEFT ? -1 : 1;
		// A column outside 0..3 or a NONE square means the current direction leaves the path, so a
		// tap is due. For example, going RIGHT from column 3 gives c = 4, off the board.
		return c < 0 || c > 3 || p.playGame.GetSquareType(r, c) == SquareFlag.SquareType.NONE;
	}

	/// <summary>Follows the path until the score is reached; calls watch after each frame.</summary>
	static void Play(Driver driver, PlayerScript p, int score, System.Action watch)
	{
		driver.Execute("tap");
		Vector3 cell = p.lastCell;
		// The loop ends at the score, when the cube stops GOING, or after 3600 frames, one minute
		// at 60 frames. The asserts below tell which of these ended it.
		for (int frame = 0; frame < 60 * 60 && p.score < score && p.state == PlayerScript.State.GOING; frame++)
		{
			// A tap is decided only when lastCell changes, so each cell is judged once and a turn
			// is never tapped twice.
			if (p.lastCell != cell)
			{
				cell = p.lastCell;
				if (MustTap(p))
					driver.Execute("tap");
			}
			// Every frame advances a fixed 1/60 s, so frame counts measure equal slices of time.
			EngineHost.Frame(1 / 60f);
			watch();
		}
		Assert.Equal(PlayerScript.State.GOING, p.state);
		Assert.Equal(score, p.score);
	}

	[Fact]
	public void EachChangeOfDirectionScoresOnePoint()
	{
		Driver driver;
		PlayerScript p = Fresh.Game(out driver);
		int changes = 0;
		PlayerScript.Direct direct = p.direct;

		Play(driver, p, 10, () =>
		{
			if (p.direct != direct)
				changes++;
			direct = p.direct;
			// The score may trail the direction changes by one frame but never lead them. For
			// example, after 4 changes the score must be 3 or 4.
			Assert.InRange(p.score, changes - 1, changes);
		});
	}

	[Fact]
	public void TheStepQuickensAt10Points()
	{
		Driver driver;
		PlayerScript p = Fresh.Game(out driver);
		List<int> before = new List<int>(), after = new List<int>();
		Vector3 cell = p.lastCell;
		int stepStart = -1, stepScore = 0;

		Play(driver, p, 13, () =>
		{
			// Each change of lastCell closes one step. Its frame length is filed by the score at
			// the step's start: under 10 goes in before, 10 or more in after.
			if (p.lastCell == cell)
				return;
			if (stepStart >= 0)
				(stepScore < 10 ? before : after).Add(Time.frameCount - stepStart);
			stepScore = p.score;
			// Setting stepStart to -1 leaves a step unmeasured: the first one, and any that starts
			// at cell Vector3.one.
			stepStart = cell == Vector3.one ? -1 : Time.frameCount;
			cell = p.lastCell;
		});

		Assert.True(after.Count > 2);
		// Every step after 10 points must be shorter than the shortest step before. For example,
		// if the shortest step before is 20 frames, every later step must be 19 or fewer.
		Assert.True(after.Max() < before.Min(), "steps before 10 points: " + string.Join(",", before) + "; after: " + string.Join(",", after));
	}

	[Fact]
	public void RollingOffThePathIntoABlockBreaksTheCube()
	{
		Driver driver;
		PlayerScript p = Fresh.Game(out driver);

		driver.Execute("tap");
		Assert.Equal(PlayerScript.State.GOING, p.state);
		// With no further tap, the cube must roll off the path into a block within 4 seconds,
		// before row Config.freeRowCount + 2.
		driver.Wait(4);

		Assert.Equal(PlayerScript.State.DEAD, p.state);
		Assert.True(p.transform.position.z < Config.freeRowCount + 2);
		Assert.Equal(MenuCtrl.State.GAME_OVER, p.playGame.menuCtrl.GetState());
	}

	[Fact]
	public void LeavingTheBoardDropsARollingCube()
	{
		Driver driver;
		PlayerScript p = Fresh.Game(out driver);
		// Fall on an idle cube must leave it IDLE, so only a rolling cube drops.
		p.Fall();
		Assert.Equal(PlayerScript.State.IDLE, p.state);

		driver.Execute("tap");
		// While rolling, the cube is moved one unit left of Global.wallLeft, off the board, so it
		// must fall below y 0.
		p.transform.position = new Vector3(Global.wallLeft - 1, 0.5f, p.transform.position.z);
		driver.Wait(0.5f);

		Assert.Equal(PlayerScript.State.FALL, p.state);
		Assert.True(p.transform.position.y < 0);
		Assert.Equal(MenuCtrl.State.GAME_OVER, p.playGame.menuCtrl.GetState());
	}

	[Fact]
	public void AFlagReusedAfterAMaskLosesTheMasksWidth()
	{
		Driver driver;
		Fresh.Game(out driver);
		PointFlag flag = PoolCtrl.Instance.GetObject(EntityType.PointFlag).GetComponent<PointFlag>();
		// MASK must widen the flag to 4.08. Preparing the same flag as HOLE afterwards must bring
		// the scale back to one.
		flag.Prepare(PointFlag.PointType.MASK, new Vector3(0, 0.5f, 10));
		Assert.Equal(4.08f, flag.transform.localScale.x, 3);

		flag.Prepare(PointFlag.PointType.HOLE, new Vector3(0, 0.5f, 10));
		Fresh.Near(Vector3.one, flag.transform.localScale);
	}

	[Fact]
	public void ASpringFlagMakesTheNextStepAThreeCellJump()
	{
		Driver driver;
		PlayerScript p = Fresh.Game(out driver);
		GameObject flag = PoolCtrl.Instance.GetObject(EntityType.PointFlag);
		// The flag lies ahead of the cube at z 3.5 and targets z 6.5. rows keeps each distinct
		// floor of lastCell.z in order, so a difference of 3 between neighbours is the jump, and a
		// top above 2 shows the cube left the ground.
		flag.transform.position = new Vector3(p.transform.position.x, 0.055f, 3.5f);
		flag.GetComponent<PointFlag>().Prepare(PointFlag.PointType.SPRING, new Vector3(p.transform.position.x, 0.5f, 6.5f));
		List<int> rows = new List<int>();
		float top = 0;

		driver.Execute("tap");
		for (int frame = 0; frame < 120; frame++)
		{
			if (!rows.Contains((int)System.Math.Floor(p.lastCell.z)))
				rows.Add((int)System.Math.Floor(p.lastCell.z));
			top = Mathf.Max(top, p.transform.position.y);
			EngineHost.Frame(1 / 60f);
		}

		Assert.True(flag.GetComponent<PointFlag>().IsCollided());
		Assert.Contains(3, rows.Skip(1).Select((r, i) => r - rows[i]));
		Assert.True(top > 2);
	}
}
