// Shared start for the tests: the engine stand-in and the game keep static state, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
	/// <summary>An empty data folder, no scene objects, events and store set up as Bootstrap does, no coins pending.</summary>
	public static void Start()
	{
		Settings.Save();
		Soomla.Store.StoreInventory.PurchasesPaid = false;
		Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		if (Environment.GetEnvironmentVariable("GAME_SEED") == null)
			Environment.SetEnvironmentVariable("GAME_SEED", "7");
		EngineHost.Reset();
		EventManager.Initialize();
		Billing.Initialize();
	}

	/// <summary>The game scene as the start builds it, the cube waiting for its first tap.</summary>
	public static PlayerScript Game(out Driver driver)
	{
		Start();
		TempSetting.IsStartBattleFromTutor = false;
		driver = Driver.Start(TextWriter.Null);
		driver.Execute("scene GameScene");
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
	}

	public static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
			EngineHost.Frame(1 / 60f);
	}

	/// <summary>What the action writes to the log (standard output).</summary>
	public static string Log(Action action)
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return log.ToString();
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + Text(expected) + ", got " + Text(actual));
	}

	static string Text(Vector3 v)
	{
		return "(" + v.x + ", " + v.y + ", " + v.z + ")";
	}
}
