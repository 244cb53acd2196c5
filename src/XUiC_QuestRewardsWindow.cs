/// <summary>
/// Adds nothing to XUiC_QuestEntryWindow; it takes the quest and refreshes bindings through
/// SetQuest.
/// </summary>
public class XUiC_QuestRewardsWindow : XUiC_QuestEntryWindow
{
}
