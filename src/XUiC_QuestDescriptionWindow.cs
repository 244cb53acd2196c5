/// <summary>
/// Adds nothing to XUiC_QuestEntryWindow; SetQuest sets its quest and refreshes its bindings.
/// </summary>
public class XUiC_QuestDescriptionWindow : XUiC_QuestEntryWindow
{
}
