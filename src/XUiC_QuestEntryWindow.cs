/// <summary>
/// A window that shows the quest of the entry it is given.
/// </summary>
public class XUiC_QuestEntryWindow : XUiController
{
	public Quest Quest;

	public void SetQuest(XUiC_QuestEntry _entry)
	{
		this.Quest = (_entry == null) ? null : _entry.Quest;
		base.RefreshBindings(false);
	}
}
