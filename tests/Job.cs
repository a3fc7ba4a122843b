// The jobs' tests drive the game as the start does: a fresh data folder, Driver.Start and the typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class Job : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected Driver driver;

	/// <summary>A first start on a fresh data folder, then the commands.</summary>
	protected void Start(params string[] commands)
	{
		Fresh.Start();
		TempSetting.IsStartBattleFromTutor = false;
		TempSetting.BonusCoin = 0;
		Screw.Heyzap.SetBannerVisibility(false);
		Console.SetOut(log);
		Restart(commands);
	}

	/// <summary>The program started again on the same data folder, as a new process: the boot and the kept FPS label
	/// run again and unsaved coins are gone (statics that outlive EngineHost.Reset).</summary>
	protected void Restart(params string[] commands)
	{
		typeof(Bootstrap).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(KeepAlive).GetField("_initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(Settings).GetField("pendingCoin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		driver = Driver.Start(log);
		Run(commands);
	}

	/// <summary>From the home screen into a run, with the coins saved before Play.</summary>
	protected void Play(int coins = 0)
	{
		Start("wait 2");
		Settings.AddCoin(coins, true);
		Run("click playBtn", "wait 1");
	}

	/// <summary>A run that ends: one tap, and the cube rolls into a block or off the board.</summary>
	protected void EndRun(int coins = 0)
	{
		Play(coins);
		Run("tap", "wait 6");
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			driver.Execute(command);
	}

	protected string Log
	{
		get { return log.ToString(); }
	}

	protected static PlayerScript Player
	{
		get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>(); }
	}

	/// <summary>Taps as a player on the path does (when the next cell ahead is off the path) until the score and
	/// the coins are reached; the cube then rolls on untapped.</summary>
	protected PlayerScript Follow(int score, int coins = 0)
	{
		PlayerScript p = Player;
		Run("tap");
		Vector3 cell = p.lastCell;
		for (int frame = 0; frame < 3600 && (p.score < score || p.coin < coins) && p.state == PlayerScript.State.GOING; frame++)
		{
			bool turn = p.lastCell != cell && PlayerScriptTests.MustTap(p);
			cell = p.lastCell;
			if (turn)
				Run("tap");
			else
				driver.Wait(1 / 60f);
		}
		return p;
	}

	/// <summary>The text `show` prints for a label, null when it is not shown or hidden.</summary>
	protected string Shown(string name)
	{
		string line = driver.Show().Split('\n').FirstOrDefault(l => l.StartsWith("  text " + name + ": ") && !l.EndsWith(" (hidden)"));
		return line == null ? null : line.Substring(("  text " + name + ": ").Length);
	}

	/// <summary>Whether `show` lists the name among the clickable objects, not hidden.</summary>
	protected bool Clickable(string name)
	{
		string line = driver.Show().Split('\n').First(l => l.StartsWith("  clickable:"));
		return line.Split(' ').Contains(name);
	}

	protected static RectTransform Rect(string name)
	{
		return GameObject.Find(name).GetComponent<RectTransform>();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Soomla.Store.StoreInventory.PurchasesPaid = false;
	}
}
