// Engine stand-in for SystemLanguage: the device languages the game names, with the engine's values.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Unknown = 42
	}
}
