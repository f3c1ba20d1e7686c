/*
 * Tests of the HighScores table kept in its static scores list: descending order and the ten-entry
 * cap, when a score qualifies, and the JSON round trip through the reader and writer that include
 * public fields. Each test sets scores itself first because the list is static and shared.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class HighScoresTests
{
	/// <summary>
	/// Projects the table to its point values in stored order so whole orderings can be compared.
	/// </summary>
	static int[] points()
	{
		return HighScores.scores.Select(s => s.points).ToArray();
	}

	[Fact]
	public void addKeepsTheTenBestFirst()
	{
		HighScores.scores = new List<Score>();
		HighScores.add(new Score("Ann", 300));
		HighScores.add(new Score("Bob", 100));
		HighScores.add(new Score("Cy", 500));
		HighScores.add(new Score("Di", 200));
		Assert.Equal(new[] { 500, 300, 200, 100 }, points());
		for (int i = 0; i < 6; i++)
		{
			HighScores.add(new Score("Low", 50));
		}
		// Ten entries fill the table, so the 10 falls off the end, the count stays 10 and the last
		// entry is still 50.
		HighScores.add(new Score("Least", 10));
		Assert.Equal(10, HighScores.scores.Count);
		Assert.Equal(50, HighScores.scores.Last().points);
		// 400 goes in between 500 and 300 and pushes one 50 out, keeping ten entries.
		HighScores.add(new Score("Eve", 400));
		Assert.Equal(new[] { 500, 400, 300, 200, 100, 50, 50, 50, 50, 50 }, points());
	}

	[Fact]
	public void aScoreIsHighWhileTheTableHasRoomOrItBeatsOne()
	{
		HighScores.scores = new List<Score>();
		Assert.True(HighScores.isHighScore(0));
		for (int i = 0; i < 10; i++)
		{
			HighScores.add(new Score("Low", 50));
		}
		// A full table needs a score that beats its lowest entry; matching 50 is not enough.
		Assert.False(HighScores.isHighScore(50));
		Assert.True(HighScores.isHighScore(51));
	}

	[Fact]
	public void theTableGoesToJsonAndBack()
	{
		HighScores.scores = new List<Score> { new Score("Ann", 300), new Score("Bob", 100) };
		string json = HighScores.toJson();
		// Field names stay as declared because the serializer options include fields and set no
		// naming policy.
		Assert.Equal("[{\"name\":\"Ann\",\"points\":300},{\"name\":\"Bob\",\"points\":100}]", json);
		HighScores.scores = null;
		HighScores.loadJson(json);
		Assert.Equal(new[] { new Score("Ann", 300), new Score("Bob", 100) }, HighScores.scores);
	}
}
