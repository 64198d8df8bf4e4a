using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests()
	{
		GlobalData.isGAME_PAUSE = false;
		PlayerPrefs.SetInt("PlayerCoin", 0);
		Engine.Clear();
	}

	[Fact]
	public void RoadSpeedGainsEachFrameUpToItsMaximum()
	{
		GameObject manager = new GameObject("GameDataManager");
		GameData data = manager.AddComponent<GameData>();
		Engine.Run(1);
		Assert.Equal(-15.05f, data.GetRoadSpeed(), 3);
		Engine.Run(1400);
		Assert.Equal(-80f, data.GetRoadSpeed());
	}
}
