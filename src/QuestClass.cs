/*
 * Reads each quest element of the XML into one static table keyed by id. GetQuest looks kinds up
 * in that table, and Quest's constructor copies their objectives from it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// A kind of quest, read from quests.xml.
/// </summary>
public class QuestClass
{
	private static Dictionary<string, QuestClass> classes = new Dictionary<string, QuestClass>();

	public string Name;

	public string SubTitle;

	public string Icon;

	public List<string> Objectives;

	public static void Load(XElement _root)
	{
		foreach (XElement e in _root.Elements("quest"))
		{
			// A later element with the same id replaces the earlier one, and an absent attribute
			// is stored as null.
			QuestClass.classes[(string)e.Attribute("id")] = new QuestClass
			{
				Name = (string)e.Attribute("name"),
				SubTitle = (string)e.Attribute("subtitle"),
				Icon = (string)e.Attribute("icon"),
				Objectives = e.Elements("objective").Select(o => o.Value).ToList()
			};
		}
	}

	public static QuestClass GetQuest(string _id)
	{
		QuestClass questClass;
		// Null for an id that was never loaded.
		return QuestClass.classes.TryGetValue(_id, out questClass) ? questClass : null;
	}
}
