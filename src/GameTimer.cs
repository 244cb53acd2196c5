/// <summary>
/// Game time in ticks, 20 a second.
/// </summary>
public class GameTimer
{
	public static readonly GameTimer Instance = new GameTimer();

	public ulong ticks;
}
