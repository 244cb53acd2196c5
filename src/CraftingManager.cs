using System.Collections.Generic;
using System.Xml.Linq;

public static class CraftingManager
{
	public static List<Recipe> recipes = new List<Recipe>();

	/// <summary>
	/// Names of the recipes that were crafted once.
	/// </summary>
	public static List<string> AlreadyCraftedList = new List<string>();

	public static void Load(XElement _root)
	{
		foreach (XElement e in _root.Elements("recipe"))
		{
			Recipe recipe = new Recipe
			{
				itemValueType = ItemClass.GetItem((string)e.Attribute("name"), false).type,
				count = (int?)e.Attribute("count") ?? 1,
				craftingTime = (float?)e.Attribute("craftTime") ?? 0f,
				craftExpGain = (int?)e.Attribute("craftExpGain") ?? 0,
				wildcardForgeCategory = (bool?)e.Attribute("wildcardForgeCategory") ?? false,
				scrapable = (bool?)e.Attribute("scrapable") ?? false
			};
			foreach (XElement ingredient in e.Elements("ingredient"))
			{
				recipe.AddIngredient(ItemClass.GetItem((string)ingredient.Attribute("name"), false), (int)ingredient.Attribute("count"));
			}
			CraftingManager.recipes.Add(recipe);
		}
	}

	/// <summary>
	/// The first normal recipe that the grid can craft, else the first wildcard forge recipe whose
	/// category all grid items share, else null. _index is its place in the recipe list, or -1.
	/// </summary>
	public static Recipe GetCraftableRecipe(CraftingGrid _grid, out int _index)
	{
		Recipe recipe = CraftingManager.recipes.Find(r => !r.wildcardForgeCategory && _grid.CanCraft(r)) ?? CraftingManager.recipes.Find(r => r.wildcardForgeCategory && _grid.CanCraft(r));
		_index = CraftingManager.recipes.IndexOf(recipe);
		return recipe;
	}

	/// <summary>
	/// The recipe that makes this item when its class has parts.
	/// </summary>
	public static Recipe GetFirstWeaponPartRecipe(ItemValue _itemValue)
	{
		return CraftingManager.recipes.Find(r => r.itemValueType == _itemValue.type && ItemClass.GetForId(r.itemValueType).HasParts);
	}

	public static Recipe GetFirstScrapableRecipe(ItemValue _itemValue)
	{
		return CraftingManager.recipes.Find(r => r.itemValueType == _itemValue.type && r.scrapable);
	}
}
