using System.Collections.Generic;

/// <summary>
/// The player's quests. A quest that is added or refreshed is announced through QuestChanged.
/// </summary>
public class QuestJournal
{
	public delegate void QuestEvent(Quest _quest);

	public event QuestJournal.QuestEvent QuestChanged;

	public List<Quest> quests = new List<Quest>();

	public void AddQuest(Quest _quest)
	{
		this.quests.Add(_quest);
		this.onQuestChanged(_quest);
	}

	public void RefreshQuestLevel()
	{
		foreach (Quest quest in this.quests)
		{
			this.onQuestChanged(quest);
		}
	}

	private void onQuestChanged(Quest _quest)
	{
		if (this.QuestChanged != null)
		{
			this.QuestChanged(_quest);
		}
	}
}
