/// <summary>
/// The objectives of the tracked quest on the HUD.
/// </summary>
public class XUiC_QuestTrackerObjectiveList : XUiController
{
	public Quest Quest;
}
