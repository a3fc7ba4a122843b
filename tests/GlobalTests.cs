// Global.CheckPoint: the clash rule PlayGame uses when placing an arrow, hole, spring or mask.
using System.Collections.Generic;
using Xunit;

public class GlobalTests
{
	[Fact]
	public void CheckPointAnswersTheLastClashingTypeOrMinusOne()
	{
		Assert.Equal(-1, Global.CheckPoint(new List<bool> { false, false, false, false }));
		Assert.Equal(0, Global.CheckPoint(new List<bool> { true, false, false, false }));
		Assert.Equal(2, Global.CheckPoint(new List<bool> { true, true, true, false }));
		Assert.Equal(3, Global.CheckPoint(new List<bool> { false, true, false, true }));
	}
}
