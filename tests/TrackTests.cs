// PlayGame's grid as the game scene builds it: 50 rows of four lanes, one path joined row to row,
// coins in runs on the path, a block on every free cell of the shown rows.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrackTests
{
	/// <summary>
	/// Row count the tests walk, and the grid size they rely on: the test at 38 expects row index
	/// Rows itself to throw ArgumentOutOfRangeException.
	/// </summary>
	const int Rows = 50;

	/// <summary>
	/// Columns are tested from 0 to 3 in turn, so the list comes out ascending, with the leftmost
	/// track cell first and the rightmost last.
	/// </summary>
	static List<int> TrackColumns(PlayGame game, int r)
	{
		List<int> columns = new List<int>();
		for (int c = 0; c < 4; c++)
			if (game.GetSquareType(r, c) != SquareFlag.SquareType.NONE)
				columns.Add(c);
		return columns;
	}

	[Fact]
	public void TheFirstRowsHoldOnlyThePlayersLane()
	{
		Driver driver;
		PlayerScript player = Fresh.Game(out driver);
		// Casting to int truncates the player's offset from Global.wallLeft, so an x of wallLeft +
		// 2 gives lane 2.
		int lane = (int)(player.transform.position.x - Global.wallLeft);

		for (int r = 0; r < Config.freeRowCount; r++)
			Assert.Equal(new[] { lane }, TrackColumns(player.playGame, r));
	}

	[Fact]
	public void EachRowHoldsOneRunOfTrackJoinedToTheRowBefore()
	{
		Driver driver;
		PlayGame game = Fresh.Game(out driver).playGame;

		Assert.Throws<System.ArgumentOutOfRangeException>(() => game.GetSquareType(Rows, 0));
		for (int r = 0; r < Rows; r++)
		{
			List<int> run = TrackColumns(game, r);
			Assert.NotEmpty(run);
			// Because the columns are distinct and ascending, they form one unbroken run only when
			// the span equals count minus one: {1,2,3} gives 2 == 2, while {0,2} gives 1 != 2 and
			// fails.
			Assert.Equal(run.Count - 1, run[run.Count - 1] - run[0]);
			// The two runs must overlap in at least one column: this row's left end is at or
			// before the previous row's right end, and the previous row's left end is at or before
			// this row's right end.
			if (r > 0)
				Assert.True(run[0] <= TrackColumns(game, r - 1)[TrackColumns(game, r - 1).Count - 1] && TrackColumns(game, r - 1)[0] <= run[run.Count - 1], "row " + r + " is cut off from the row before");
		}
	}

	[Fact]
	public void CoinsComeInRunsOf6To11AtLeast25RowsApart()
	{
		Driver driver;
		PlayGame game = Fresh.Game(out driver).playGame;
		List<int> coinRows = new List<int>();
		// A row is added once per coin cell, so a row with two coins appears twice, and its gap of
		// 0 is counted as part of the same run.
		for (int r = 0; r < Rows; r++)
			for (int c = 0; c < 4; c++)
				if (game.GetSquareType(r, c) == SquareFlag.SquareType.COIN)
					coinRows.Add(r);

		int runStart = 0;
		// Letting i reach Count closes the final run, since no later entry breaks it.
		for (int i = 1; i <= coinRows.Count; i++)
		{
			if (i < coinRows.Count && coinRows[i] - coinRows[i - 1] <= 1)
				continue;
			if (i < coinRows.Count)
				Assert.True(coinRows[i] - coinRows[i - 1] >= 25, "coin runs end at row " + coinRows[i - 1] + " and start again at " + coinRows[i]);
			// A run closed at the end of the list is checked only when it is also the first run,
			// so a last run that stops at row Rows - 1 is not held to the 6 to 11 range.
			if (runStart == 0 || i < coinRows.Count)
				Assert.InRange(i - runStart, 6, 11);
			runStart = i;
		}
		Assert.NotEmpty(coinRows);
	}

	[Fact]
	public void ABlockStandsOnEveryFreeCellOfTheShownRows()
	{
		Driver driver;
		PlayGame game = Fresh.Game(out driver).playGame;
		HashSet<string> blocks = new HashSet<string>();
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			blocks.Add((int)System.Math.Floor(enemy.transform.position.z) + "," + (int)System.Math.Floor(enemy.transform.position.x - Global.wallLeft));

		int shown = Rows - 7;
		HashSet<string> free = new HashSet<string>();
		for (int r = 0; r < shown; r++)
			for (int c = 0; c < 4; c++)
				if (game.GetSquareType(r, c) == SquareFlag.SquareType.NONE)
					free.Add(r + "," + c);

		// The sets must match exactly, so a block on a track cell or on a row at or beyond Rows -
		// 7 fails the test, while two blocks on one cell collapse into a single key.
		Assert.Equal(free, blocks);
	}
}
