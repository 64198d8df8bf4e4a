/*
 * Checks edge rules of health, road speed, coins, tilt and car crashes on a freshly built ride.
 * Each test gets a new scene from the constructor, which also runs one frame so every script has
 * had Start before the test acts.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, on paths the job tests don't take.
/// </summary>
public class RuleTests
{
	readonly GameData data;
	readonly MotorControl motor;

	public RuleTests()
	{
		GlobalData.isGAME_PAUSE = false;
		PlayerPrefs.SetInt("PlayerCoin", 0);
		RideScene.BuildRide(false);
		data = JobTests.Get<GameData>("GameDataManager");
		motor = JobTests.Get<MotorControl>("Rider");
		Engine.Run(1);
	}

	[Fact]
	public void HealthLandingOnZeroStillRidesAndBelowZeroFails()
	{
		// Health at exactly 0 is not a failure; the extra 3 takes it below zero, yet the ratio
		// still reads 0.
		motor.DoTakeDamage(100f);
		Assert.Equal(0f, motor.GetHealthRatio());
		Assert.False(data.CheckIfGameFail());
		motor.DoTakeDamage(3f);
		Assert.True(data.CheckIfGameFail());
		Assert.Equal(0f, motor.GetHealthRatio());
	}

	[Fact]
	public void HitNeverSlowsTheRoadPastItsMinimum()
	{
		// -15.05 plus 10 would be -5.05, so the slowdown stops at -12.
		data.DoDecreaseRoadSpeed(10f);
		Assert.Equal(-12f, data.GetRoadSpeed());
	}

	[Fact]
	public void AfterGameOverCoinsDontCountAndTheTotalIsSavedOnce()
	{
		motor.DoTakeDamage(101f);
		Engine.Run(1);
		CoinBehavior coin = JobTests.Get<CoinBehavior>("Coin1");
		coin.transform.position = JobTests.At("Rider").position;
		Engine.Run(1);
		Assert.False(coin.GetIsAlive());
		Assert.Equal(0, data.GetCoinNum());
		// The total written after the save is not overwritten by later frames.
		PlayerPrefs.SetInt("PlayerCoin", 5);
		Engine.Run(1);
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerCoin"));
	}

	[Fact]
	public void RowIsNotMovedWhileOneCoinLives()
	{
		foreach (string name in new[] { "Coin2", "Coin3", "Coin4" })
		{
			JobTests.Get<CoinBehavior>(name).SetIsAlive(false);
		}
		Engine.Run(178);
		Assert.False(JobTests.Get<CoinBehavior>("Coin2").GetIsAlive());
	}

	[Fact]
	public void TiltKeepsToTheShortArc()
	{
		Transform body = JobTests.At("BodyModel");
		// From 345, a left input must keep the lean near 345, not swing the long way through 180.
		body.localEulerAngles = new Vector3(0f, 345f, 0f);
		Input.SetAxis("Horizontal", -1f);
		Engine.Run(1);
		Assert.InRange(body.eulerAngles.y, 340f, 350f);
	}

	[Fact]
	public void BikeRightOfTheCarCrashesRight()
	{
		JobTests.At("Rider").position = new Vector3(4.5f, 0f, -26f);
		JobTests.At("Car1").position = new Vector3(4f, 0f, -25f);
		Engine.Run(1);
		Assert.Equal("crashRight", JobTests.Get<NPCarBehavior>("Car1").MyState);
	}

	[Fact]
	public void CarsThrownTooFarSidewaysOrUpAreDestroyed()
	{
		// Cars beyond 30 sideways or up are gone after one frame; Car4, left in place, stays.
		JobTests.At("Car1").position = new Vector3(31f, 0f, 100f);
		JobTests.At("Car2").position = new Vector3(-31f, 0f, 100f);
		JobTests.At("Car3").position = new Vector3(4f, 31f, 100f);
		Engine.Run(1);
		Assert.Null(GameObject.Find("Car1"));
		Assert.Null(GameObject.Find("Car2"));
		Assert.Null(GameObject.Find("Car3"));
		Assert.NotNull(GameObject.Find("Car4"));
	}
}
