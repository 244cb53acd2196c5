/*
 * A quest ID with its own copy of the objectives of that ID's loaded QuestClass.
 */
using System.Collections.Generic;

public class Quest
{
	public string ID;

	public List<string> Objectives;

	public Quest(string _id)
	{
		this.ID = _id;
		this.Objectives = new List<string>(QuestClass.GetQuest(_id).Objectives);
	}
}
