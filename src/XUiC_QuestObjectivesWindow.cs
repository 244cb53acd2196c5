/// <summary>
/// Adds nothing to XUiC_QuestEntryWindow, whose SetQuest sets the quest and refreshes bindings.
/// </summary>
public class XUiC_QuestObjectivesWindow : XUiC_QuestEntryWindow
{
}
