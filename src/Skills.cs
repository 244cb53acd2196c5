using System.Collections.Generic;

public class Skills
{
	private readonly Dictionary<string, Skill> skills = new Dictionary<string, Skill>();

	/// <summary>
	/// The skill that crafts items of this type, or null when none does.
	/// </summary>
	public Skill GetSkill(int _itemType, bool _isPerk)
	{
		ItemClass itemClass = ItemClass.GetForId(_itemType);
		if (itemClass == null || itemClass.CraftSkill == null)
		{
			return null;
		}
		Skill skill;
		if (!this.skills.TryGetValue(itemClass.CraftSkill, out skill))
		{
			skill = new Skill(itemClass.CraftSkill);
			this.skills.Add(itemClass.CraftSkill, skill);
		}
		return skill;
	}
}
