// The start: does the Unity host's part. It builds in code the objects that the game's scene would
// hold, then reads the rider's input a line at a time ("AXIS FRAMES"), runs the frames and prints.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene for either mode; both builders clear the Engine's scene first, so a second call
/// replaces the scene rather than adding to it.
/// </summary>
public static class RideScene
{
	/// <summary>
	/// The x of the L, M and R lanes; the cars ride in R.
	/// </summary>
	public static readonly float[] Lanes = { -4f, 0f, 4f };

	/// <summary>
	/// Cars are named Car1 to CarCount, and Main counts the ones still in the scene by those names,
	/// so the two must agree.
	/// </summary>
	public const int CarCount = 40;

	/// <summary>
	/// Creating the GameObject already enters it into the Engine's scene list, so every object made
	/// here takes part in frames and in Find lookups; y always starts at 0.
	/// </summary>
	static GameObject Make(string name, string tag, float x, float z)
	{
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		obj.transform.position = new Vector3(x, 0f, z);
		return obj;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = Make(name, "Untagged", parent.transform.position.x, parent.transform.position.z);
		child.transform.parent = parent.transform;
		return child;
	}

	public static void BuildRide(bool mobile)
	{
		// Clearing also drops earlier contacts and input axes, so a rebuilt ride starts with
		// Horizontal at 0.
		Engine.Clear();
		GameObject manager = Make("GameDataManager", "GAMEDATA", 0f, 0f);
		manager.AddComponent<GameData>();
		CoinManager coins = manager.AddComponent<CoinManager>();

		GameObject rider = Make("Rider", "Player", 0f, -26f);
		rider.AddComponent<Rigidbody>();
		MotorControl motor = rider.AddComponent<MotorControl>();
		motor.isMobileControl = mobile;
		motor.BodyModel = Child("BodyModel", rider).transform;
		Child("FrontWheel", rider).AddComponent<WheelRotate>();
		Child("BackWheel", rider).AddComponent<WheelRotate>();
		motor.idleSound1 = Child("IdleSound", rider);
		motor.idleSound1.AddComponent<AudioSource>();
		motor.crashBrakeSound = new AudioClip();

		GameObject cam = Make("Main Camera", "MainCamera", 0f, -33.52f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CamFollow>().FollowTarget = rider.transform;
		cam.AddComponent<CamCrashZoom>();
		motor.myCam = cam.transform;

		foreach (string tag in new[] { "SFX1", "SFX2", "CoinSFX" })
		{
			Make(tag, tag, 0f, 0f).AddComponent<ParticleSystem>();
		}
		foreach (string tag in new[] { "CrashSound", "DriveSound" })
		{
			Make(tag, tag, 0f, 0f).AddComponent<AudioSource>();
		}

		// Each segment jumps ahead of the one in front of it, so the three form a ring.
		Road_behavior[] roads = new Road_behavior[3];
		for (int i = 0; i < 3; i++)
		{
			roads[i] = Make("Road" + (i + 1), "Untagged", 0f, -30f + 30f * i).AddComponent<Road_behavior>();
			roads[i].transform.position = new Vector3(0f, roads[i].YFix, roads[i].transform.position.z);
		}
		for (int i = 0; i < 3; i++)
		{
			// For i = 0 this gives roads[2], so Road1 targets Road3, Road2 targets Road1 and Road3
			// targets Road2.
			roads[i].JumpToTarget = roads[(i + 2) % 3].transform;
		}

		// Twelve spawn points, four along the road ahead in each lane; the first row starts in M.
		Transform[] spawns = new Transform[12];
		for (int i = 0; i < 12; i++)
		{
			// For i = 5: i / 4 = 1 picks M and x 0, i % 4 + 1 = 2 names it CoinSpawnM2, and z is
			// 60 + 3 = 63; the rows sit at z 60, 63, 66 and 69.
			spawns[i] = Make("CoinSpawn" + "LMR"[i / 4] + (i % 4 + 1), "Untagged", Lanes[i / 4], 60f + 3f * (i % 4)).transform;
		}
		coins.CoinSpawnL1 = spawns[0]; coins.CoinSpawnL2 = spawns[1]; coins.CoinSpawnL3 = spawns[2]; coins.CoinSpawnL4 = spawns[3];
		coins.CoinSpawnM1 = spawns[4]; coins.CoinSpawnM2 = spawns[5]; coins.CoinSpawnM3 = spawns[6]; coins.CoinSpawnM4 = spawns[7];
		coins.CoinSpawnR1 = spawns[8]; coins.CoinSpawnR2 = spawns[9]; coins.CoinSpawnR3 = spawns[10]; coins.CoinSpawnR4 = spawns[11];
		GameObject[] coinObjects = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each coin starts on the M spawn of the same index, Coin1 at z 60 through Coin4 at z
			// 69.
			coinObjects[i] = Make("Coin" + (i + 1), "Coin", Lanes[1], spawns[4 + i].position.z);
			coinObjects[i].AddComponent<Rigidbody>();
			coinObjects[i].AddComponent<CoinBehavior>().CoinSound1 = new AudioClip();
		}
		coins.Coin1 = coinObjects[0]; coins.Coin2 = coinObjects[1]; coins.Coin3 = coinObjects[2]; coins.Coin4 = coinObjects[3];

		for (int i = 0; i < CarCount; i++)
		{
			// Cars line up in R from z 120, 15 apart, so Car40 starts at 120 + 15 * 39 = 705.
			GameObject car = Make("Car" + (i + 1), "Car", Lanes[2], 120f + 15f * i);
			car.AddComponent<Rigidbody>();
			car.AddComponent<NPCarBehavior>();
		}
	}

	public static void BuildReadyRoom()
	{
		Engine.Clear();
		Make("ShowBike", "Untagged", 0f, 0f).AddComponent<ReadyRoomMotorBehavior>();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// When both flags are given, --ready-room wins and --mobile has no effect.
		bool mobile = args.Contains("--mobile");
		bool readyRoom = args.Contains("--ready-room");
		if (readyRoom)
		{
			RideScene.BuildReadyRoom();
		}
		else
		{
			RideScene.BuildRide(mobile);
		}

		int frame = 0;
		float distance = 0f;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A null separator splits on any whitespace, so extra spaces or tabs between the two
			// words are fine.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			float axis;
			int frames;
			// The axis is read with the invariant culture, so 0.5 parses the same under any
			// locale; any other shape of line is reported and skipped without running frames.
			if (words.Length != 2 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out axis) || !int.TryParse(words[1], out frames))
			{
				Console.WriteLine("skipped \"" + line + "\": expected AXIS FRAMES, e.g. 0.5 100");
				continue;
			}
			if (readyRoom)
			{
				Engine.Run(frames);
				frame += frames;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "frame {0} show bike yaw {1:0.0}", frame, GameObject.Find("ShowBike").transform.eulerAngles.y));
				continue;
			}

			GameData data = GameObject.FindWithTag("GAMEDATA").GetComponent<GameData>();
			if (mobile)
			{
				data.SetMobileInputSp(axis);
			}
			else
			{
				Input.SetAxis("Horizontal", axis);
			}
			// The HUD's part: the distance ridden this round, from the road speed.
			for (int i = 0; i < frames; i++)
			{
				// Frames run one at a time so each frame's own road speed counts; the speed is
				// negative, so subtracting grows the distance, e.g. -15.05 * 0.02 adds about 0.30.
				Engine.Run(1);
				distance -= data.GetRoadSpeed() * Time.deltaTime;
			}
			// The cast truncates, so 12.9 units ridden are stored as 12.
			data.SetDistanceSingleRound((int)distance);
			frame += frames;

			Transform rider = GameObject.FindWithTag("Player").transform;
			Transform cam = GameObject.Find("Main Camera").transform;
			// Destroyed cars leave the Engine's list, so Find gives null for them and they drop
			// out of this count.
			int cars = Enumerable.Range(1, RideScene.CarCount).Count(i => GameObject.Find("Car" + i) != null);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
				"frame {0} x {1:0.00} yaw {2:0.0} wheel {3:0} road {4:0.00} health {5:0.00} coins {6}/{7} distance {8} cars {9} cam {10:0.00},{11:0.00} failed {12}",
				frame, rider.position.x, GameObject.Find("BodyModel").transform.eulerAngles.y, GameObject.Find("FrontWheel").transform.eulerAngles.x,
				data.GetRoadSpeed(), rider.GetComponent<MotorControl>().GetHealthRatio(), data.GetCoinSingleRound(), data.GetCoinNum(),
				data.GetDistanceSingleRound(), cars, cam.position.x, cam.position.z, data.CheckIfGameFail()));
		}
	}
}
