public partial class XUiC_QuestWindowGroup
{
	/// <summary>
	/// The window group, in XUi.xml, that shows the selected quest's details beside this one.
	/// </summary>
	public static string QuestTrackerDetailGroup_ID = "questDetails";
}
