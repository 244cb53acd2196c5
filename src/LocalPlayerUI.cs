/// <summary>
/// Holds a local player's entity and its own new GUIWindowManager.
/// </summary>
public class LocalPlayerUI
{
	public EntityPlayerLocal entityPlayer;

	public GUIWindowManager windowManager = new GUIWindowManager();
}
