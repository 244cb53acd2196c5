using System.Collections.Generic;

/// <summary>
/// Settings of the running game. CraftTimer: 1 timed, 0 instant, 2 half time.
/// </summary>
public static class GameStats
{
	private static readonly Dictionary<EnumGameStats, int> values = new Dictionary<EnumGameStats, int>();

	public static int GetInt(EnumGameStats _stat)
	{
		int value;
		return GameStats.values.TryGetValue(_stat, out value) ? value : 0;
	}

	public static void SetInt(EnumGameStats _stat, int _value)
	{
		GameStats.values[_stat] = _value;
	}
}
