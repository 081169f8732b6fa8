using Xunit;

// The rebirth points the special page's rebirth pays for the opened chapters.
public class RebirthTests
{
	[Theory]
	[InlineData(999, 999)]
	[InlineData(1000, 1000)]
	[InlineData(1500, 2000)]
	[InlineData(2500, 4500)]
	public void PointsGrowFasterPastEachThousandChapters(int chapters, int points)
	{
		Assert.Equal(points, CResurrectionItem.GetResurrectionPoint(chapters));
	}
}
