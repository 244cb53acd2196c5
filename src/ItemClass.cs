using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// A kind of item, read from items.xml; its type is its place in the file, from 1 (0 is no item).
/// </summary>
public class ItemClass
{
	public static ItemClass[] list;

	public string Name;

	public string Icon;

	public DataItem<int> Stacknumber;

	public int Weight;

	/// <summary>
	/// Items of one forge category scrap into the forge item of that category.
	/// </summary>
	public string ForgeCategory;

	/// <summary>
	/// The skill that crafts this item, or null.
	/// </summary>
	public string CraftSkill;

	public int CraftingSkillExp;

	/// <summary>
	/// The wear (UseTimes) at which the item is worn out.
	/// </summary>
	public float Degradation;

	public bool HasQuality;

	/// <summary>
	/// The part slot of a weapon that this item fills, or -1.
	/// </summary>
	public int Part;

	/// <summary>
	/// The default part in each part slot, for items with parts.
	/// </summary>
	public string[] PartNames;

	public DataItem<string>[] RepairTools;

	public DataItem<int> RepairAmount;

	public DataItem<float> RepairTime;

	public ItemAction[] Actions;

	public bool HasParts
	{
		get { return this.PartNames.Length > 0; }
	}

	public static void Load(XElement _root)
	{
		List<ItemClass> classes = new List<ItemClass> { null };
		foreach (XElement e in _root.Elements("item"))
		{
			ItemClass itemClass = new ItemClass
			{
				Name = (string)e.Attribute("name"),
				Icon = (string)e.Attribute("icon") ?? (string)e.Attribute("name"),
				Stacknumber = new DataItem<int>((int?)e.Attribute("stacknumber") ?? 1),
				Weight = (int?)e.Attribute("weight") ?? 0,
				ForgeCategory = (string)e.Attribute("forge"),
				CraftSkill = (string)e.Attribute("skill"),
				CraftingSkillExp = (int?)e.Attribute("skillExp") ?? 0,
				Degradation = (float?)e.Attribute("degradation") ?? 0f,
				HasQuality = (bool?)e.Attribute("quality") ?? false,
				Part = (int?)e.Attribute("part") ?? -1,
				PartNames = ItemClass.names(e.Attribute("parts")),
				RepairTools = Array.ConvertAll(ItemClass.names(e.Attribute("repairTools")), n => new DataItem<string>(n)),
				RepairAmount = (e.Attribute("repairAmount") == null) ? null : new DataItem<int>((int)e.Attribute("repairAmount")),
				RepairTime = (e.Attribute("repairTime") == null) ? null : new DataItem<float>((float)e.Attribute("repairTime")),
				Actions = new ItemAction[0]
			};
			if (e.Attribute("magazine") != null)
			{
				itemClass.Actions = new ItemAction[]
				{
					new ItemActionRanged
					{
						MagazineItemNames = ItemClass.names(e.Attribute("magazine")),
						BulletsPerMagazine = (int)e.Attribute("bullets"),
						SingleMagazine = (bool?)e.Attribute("singleMagazine") ?? false
					}
				};
			}
			classes.Add(itemClass);
		}
		ItemClass.list = classes.ToArray();
	}

	private static string[] names(XAttribute _attribute)
	{
		return ((string)_attribute ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Null for type 0 and for unknown types.
	/// </summary>
	public static ItemClass GetForId(int _id)
	{
		return (ItemClass.list != null && _id > 0 && _id < ItemClass.list.Length) ? ItemClass.list[_id] : null;
	}

	/// <summary>
	/// A new item of the named class, or no item when there is no such class.
	/// </summary>
	public static ItemValue GetItem(string _name, bool _createDefaultParts)
	{
		return new ItemValue(Math.Max(Array.FindIndex(ItemClass.list, c => c != null && c.Name == _name), 0), _createDefaultParts);
	}

	public string GetItemName()
	{
		return this.Name;
	}

	public string GetLocalizedItemName()
	{
		return Localization.Get(this.Name, string.Empty);
	}

	public bool CanStack()
	{
		return this.Stacknumber.Value > 1;
	}

	public int GetWeight()
	{
		return this.Weight;
	}

	public Color GetIconTint()
	{
		return new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Block items carry the name of the block they place.
	/// </summary>
	public bool IsBlock()
	{
		return Block.GetBlockValue(this.Name).type != 0;
	}
}
