/// <summary>
/// Keys for GameStats settings; CraftTimer is the only one.
/// </summary>
public enum EnumGameStats
{
	CraftTimer
}
