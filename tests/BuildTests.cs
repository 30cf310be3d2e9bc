using UnityEngine;
using Xunit;

public class BuildTests : Game
{
	[Fact]
	public void AFinishedRaceIsScoredSavedAndLoadedAgain()
	{
		Data.curPlaneType = PlayerData.Plane_Type.Plane_2;
		Data.curDistanceCounter = 300.4f;
		Data.curScore.coins = 12;
		Data.curScore.bonus = 2;
		Data.updateScores();
		Data.curDistanceCounter = 0f;
		Data.curScore.coins = 0;
		Data.curScore.bonus = 0;
		Data.updateScores();

		Fresh(RuntimePlatform.LinuxPlayer);
		Assert.Equal(300 * 20 + 12 * 60 + 2 * 1000, Data.highScore.score);
		Assert.Equal(300, Data.lastScore2.distanceRun);
		Assert.Equal(1, Data.lastScore1.distanceRun);
		Assert.Equal(20, Data.lastScore1.score);
		Assert.Equal(12, Data.totalScore.coins);
		Assert.Equal(PlayerData.Plane_Type.Plane_2, Data.curPlaneType);
	}
}
