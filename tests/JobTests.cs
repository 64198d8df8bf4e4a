using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, through the example's ride scene and the stand-in's frames.
/// </summary>
public class JobTests
{
	public JobTests()
	{
		GlobalData.isGAME_PAUSE = false;
		PlayerPrefs.SetInt("PlayerCoin", 0);
		RideScene.BuildRide(false);
	}

	internal static Transform At(string name)
	{
		return GameObject.Find(name).transform;
	}

	internal static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Runs frames until done holds, at most the given number; gives how many ran.
	/// </summary>
	internal static int RunUntil(Func<bool> done, int most)
	{
		int frames = 0;
		// done is checked before each frame, so a condition already true runs no frames and
		// returns 0; the final assert fails the test when most frames pass without it.
		for (; frames < most && !done(); frames++)
		{
			Engine.Run(1);
		}
		Assert.True(done());
		return frames;
	}

	[Fact]
	public void RoadSpeedGainsEachFrameUpToItsMaximum()
	{
		GameData data = Get<GameData>("GameDataManager");
		Engine.Run(1);
		// The speed starts at -15 and grows by -0.05 each frame, as the crash test's formula also
		// takes; reaching -80 needs (80 - 15) / 0.05 = 1300 frames, within the 1401 run.
		Assert.Equal(-15.05f, data.GetRoadSpeed(), 3);
		Engine.Run(1400);
		Assert.Equal(-80f, data.GetRoadSpeed());
	}

	[Fact]
	public void RoadSegmentsLeapfrogAheadAndKeepTheirHeight()
	{
		Transform road1 = At("Road1");
		road1.position = new Vector3(0f, 5f, -30f);
		Engine.Run(1);
		Assert.Equal(-30.3f, road1.position.z, 3);
		// The height set to 5 is put back after a single frame, so the segment keeps its own
		// height whatever is set.
		Assert.Equal(-0.4f, road1.position.y);
		RunUntil(() => road1.position.z > 0f, 20);
		Assert.InRange(road1.position.z - At("Road3").position.z, 29.5f, 30.5f);
	}

	[Fact]
	public void KeyboardSteersTiltsAndTunesTheEngine()
	{
		Transform rider = At("Rider");
		Transform body = At("BodyModel");
		AudioSource idle = Get<AudioSource>("IdleSound");
		Input.SetAxis("Horizontal", 1f);
		Engine.Run(10);
		Assert.Equal(1.26f, rider.position.x, 3);
		Assert.InRange(body.eulerAngles.y, 1f, 15f);
		Input.SetAxis("Horizontal", -1f);
		Engine.Run(150);
		Assert.Equal(-6f, rider.position.x);
		// Angles read back in 0..360, so a lean of 15 degrees to the left reads as 345.
		Assert.InRange(body.eulerAngles.y, 344.5f, 345.5f);
		Assert.Equal(1.5f, idle.pitch);
		Input.SetAxis("Horizontal", 0f);
		Engine.Run(200);
		Assert.True(body.eulerAngles.y < 0.5f || body.eulerAngles.y > 359.5f);
		Assert.Equal(2.2f, idle.pitch);
	}

	[Fact]
	public void PhoneInputSteersInsteadOfTheAxis()
	{
		// Rebuilding clears the axes, so the -1 set after it is ignored in mobile mode, and the
		// phone value of 1 gives the same result as the keyboard test's axis of 1.
		RideScene.BuildRide(true);
		Input.SetAxis("Horizontal", -1f);
		Get<GameData>("GameDataManager").SetMobileInputSp(1f);
		Engine.Run(10);
		Assert.Equal(1.26f, At("Rider").position.x, 3);
		Assert.InRange(At("BodyModel").eulerAngles.y, 1f, 15f);
	}

	[Fact]
	public void CameraFollowsTheBike()
	{
		Input.SetAxis("Horizontal", 1f);
		Engine.Run(100);
		Assert.Equal(6.8f, At("Rider").position.x);
		Assert.InRange(At("Main Camera").position.x, 6.7f, 6.8f);
	}

	[Fact]
	public void CoinRowRespawnsOnlyOnceAllCoinsAreDead()
	{
		// Steering left keeps the rider out of the M lane, so the coins are passed, not taken.
		Input.SetAxis("Horizontal", -1f);
		CoinBehavior coin = Get<CoinBehavior>("Coin1");
		coin.rigidbody.isKinematic = true;
		Engine.Run(178);
		Assert.True(coin.GetIsAlive());
		Assert.InRange(coin.transform.position.z, -50f, 59f);
		Engine.Run(100);
		Assert.False(coin.GetIsAlive());
		Assert.True(coin.transform.position.z < -50f);
		Engine.Run(78);
		Assert.True(coin.GetIsAlive());
		Assert.False(coin.rigidbody.isKinematic);
		Assert.Equal(60f, coin.transform.position.z);
		Assert.Contains(coin.transform.position.x, RideScene.Lanes);
	}

	[Fact]
	public void RidingThroughCoinsCollectsThem()
	{
		PlayerPrefs.SetInt("PlayerCoin", 10);
		RideScene.BuildRide(false);
		GameData data = Get<GameData>("GameDataManager");
		CoinBehavior coin = Get<CoinBehavior>("Coin1");
		Engine.Run(300);
		Assert.Equal(4, data.GetCoinSingleRound());
		// The saved 10 plus the 4 coins of this round.
		Assert.Equal(14, data.GetCoinNum());
		Assert.False(coin.GetIsAlive());
		Assert.True(coin.rigidbody.isKinematic);
		Assert.Equal(-50f, coin.transform.position.z);
		Assert.True(Get<ParticleSystem>("CoinSFX").isPlaying);
		Assert.Equal(-26f, At("CoinSFX").position.z);
		Assert.Equal(0.2f, At("CoinSFX").position.y);
	}

	[Fact]
	public void CarsRideByPlayTheirSoundOnceAndAreDestroyed()
	{
		Transform car = At("Car1");
		AudioSource driveBy = Get<AudioSource>("DriveSound");
		Engine.Run(1);
		Assert.Equal(119.7f, car.position.z, 3);
		RunUntil(() => driveBy.isPlaying, 400);
		Assert.InRange(car.position.z, -29f, -28f);
		// Stopping the sound by hand shows it is not started again before the car is destroyed
		// near z -40.
		driveBy.Stop();
		RunUntil(() => GameObject.Find("Car1") == null, 100);
		Assert.False(driveBy.isPlaying);
		Assert.InRange(car.position.z, -41f, -40f);
	}

	[Fact]
	public void CrashShakesPansHurtsAndSlows()
	{
		Transform rider = At("Rider");
		Transform car = At("Car1");
		Transform cam = At("Main Camera");
		MotorControl motor = rider.GetComponent<MotorControl>();
		// x 4 is the R lane, where the cars ride, so a car soon hits the rider.
		rider.position = new Vector3(4f, 0f, -26f);
		Engine.Run(1);
		// The 1 counts the frame run just before, so frames is every frame up to the hit.
		int frames = 1 + RunUntil(() => motor.GetHealthRatio() < 1f, 400);
		Assert.Equal(0.97f, motor.GetHealthRatio(), 3);
		// Speed before the hit is -15 - 0.05 per frame and the hit gives back 1; after 300 frames
		// that is -15 - 15 + 1 = -29.
		Assert.Equal(-15f - 0.05f * frames + 1f, Get<GameData>("GameDataManager").GetRoadSpeed(), 2);
		Assert.Equal("crashLeft", car.GetComponent<NPCarBehavior>().MyState);
		Assert.True(Get<ParticleSystem>("SFX1").isPlaying);
		Assert.Equal(4f, At("SFX1").position.x);
		Assert.InRange(At("SFX1").position.z, -27.5f, -24.5f);
		Assert.True(Get<AudioSource>("CrashSound").isPlaying);
		rider.position = new Vector3(-4f, 0f, -26f);
		Engine.Run(10);
		Assert.True(car.position.y > 0f);
		Assert.True(car.eulerAngles.x + car.eulerAngles.y > 0f);
		Assert.InRange(At("BodyModel").eulerAngles.y, 0.5f, 15f);
		Assert.InRange(cam.position.z, -32.5f, -32.4f);
		// The thrown car drifts on x and z at random and may meet the rider again; only one crash is timed.
		UnityEngine.Object.Destroy(car.gameObject);
		Engine.Run(111);
		Assert.Equal(-33.52f, cam.position.z);
		Assert.True(At("BodyModel").eulerAngles.y < 0.1f || At("BodyModel").eulerAngles.y > 359.9f);
	}

	[Fact]
	public void EnoughCrashesEndTheRun()
	{
		Transform rider = At("Rider");
		Transform cam = At("Main Camera");
		GameData data = Get<GameData>("GameDataManager");
		rider.position = new Vector3(4f, 0f, -26f);
		// Staying in R lets car after car hit until health is gone; each hit takes 0.03 of the
		// ratio, as the crash test shows.
		RunUntil(() => data.CheckIfGameFail(), 3000);
		Assert.Equal(0f, rider.GetComponent<MotorControl>().GetHealthRatio());
		Assert.False(Get<AudioSource>("IdleSound").enabled);
		Vector3 before = rider.position;
		float camX = cam.position.x;
		foreach (string name in new[] { "Coin1", "Coin2", "Coin3", "Coin4" })
		{
			// Killing every coin after the end shows the row is not put back once the run has
			// failed.
			Get<CoinBehavior>(name).SetIsAlive(false);
		}
		Engine.Run(200);
		Assert.Equal(-12f, data.GetRoadSpeed());
		Assert.Equal(camX, cam.position.x);
		Assert.True(rider.position.x > before.x && rider.position.z < before.z);
		Assert.NotEqual(0f, rider.eulerAngles.y);
		Assert.False(Get<CoinBehavior>("Coin1").GetIsAlive());
		Assert.Equal(data.GetCoinNum(), PlayerPrefs.GetInt("PlayerCoin"));
	}

	[Fact]
	public void CoinTotalIsReadBackNextRun()
	{
		Engine.Run(300);
		// 101 is more than full health, so the run ends; the next frame saves the 4 coins taken in
		// the 300 frames.
		Get<MotorControl>("Rider").DoTakeDamage(101f);
		Engine.Run(1);
		RideScene.BuildRide(false);
		Engine.Run(1);
		Assert.Equal(4, Get<GameData>("GameDataManager").GetCoinNum());
		Assert.Equal(0, Get<GameData>("GameDataManager").GetCoinSingleRound());
	}

	[Fact]
	public void PauseHoldsEverythingStill()
	{
		Engine.Run(1);
		Get<CamCrashZoom>("Main Camera").DoCamZoom();
		GlobalData.isGAME_PAUSE = true;
		Input.SetAxis("Horizontal", 1f);
		Func<float[]> state = () => new[] { At("Road1").position.z, At("Coin1").position.z, At("Car1").position.z,
			Get<GameData>("GameDataManager").GetRoadSpeed(), At("Rider").position.x, At("FrontWheel").eulerAngles.x, At("Main Camera").position.z };
		float[] before = state();
		Engine.Run(200);
		Assert.Equal(before, state());
		foreach (string name in new[] { "Coin1", "Coin2", "Coin3", "Coin4" })
		{
			Get<CoinBehavior>(name).SetIsAlive(false);
		}
		Engine.Run(200);
		Assert.False(Get<CoinBehavior>("Coin1").GetIsAlive());
	}

	[Fact]
	public void WheelsTurnEachFrame()
	{
		Engine.Run(10);
		Assert.Equal(30f, At("FrontWheel").eulerAngles.x, 3);
	}

	[Fact]
	public void ReadyRoomTurnsTheBikeOnShow()
	{
		RideScene.BuildReadyRoom();
		Engine.Run(50);
		Assert.Equal(17.7f, At("ShowBike").eulerAngles.y, 2);
	}
}
