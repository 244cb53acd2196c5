/// <summary>
/// An entry of the quest list; it holds one quest.
/// </summary>
public class XUiC_QuestEntry : XUiController
{
	public Quest Quest;
}
