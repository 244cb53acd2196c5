public static class LocalPlayerManager
{
	/// <summary>
	/// True when more than one local player shares the screen.
	/// </summary>
	public static bool isSplitScreen;
}
