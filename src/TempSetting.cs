/// <summary>
/// Holds three static values in memory only, with no persistence, so one scene can set a bonus or
/// flag that another reads later; each starts at 0 or false.
/// </summary>
public class TempSetting
{	
	private static int bonusCoin = 0;

	public static int BonusCoin {
		get {
			return bonusCoin;
		}
		set {
			bonusCoin = value;
		}
	}

	private static bool unlockNewChar = false;

	public static bool UnlockNewChar {
		get {
			return unlockNewChar;
		}
		set {
			unlockNewChar = value;
		}
	}

	private static bool isStartBattleFromTutor = false;

	public static bool IsStartBattleFromTutor {
		get {
			return isStartBattleFromTutor;
		}
		set {
			isStartBattleFromTutor = value;
		}
	}
}
