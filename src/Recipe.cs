using System.Collections.Generic;

public class Recipe
{
	public int itemValueType;

	public int count;

	public float craftingTime;

	public int craftExpGain;

	/// <summary>
	/// An ingredient with count 0 is an optional attachment.
	/// </summary>
	public List<ItemStack> ingredients = new List<ItemStack>();

	/// <summary>
	/// Made from any items of the forge category of the item it makes, by weight.
	/// </summary>
	public bool wildcardForgeCategory;

	public bool scrapable;

	public string craftingArea;

	public int craftingToolType;

	public string GetName()
	{
		return ItemClass.GetForId(this.itemValueType).Name;
	}

	public string GetIcon()
	{
		return ItemClass.GetForId(this.itemValueType).Icon;
	}

	public void AddIngredient(ItemValue _itemValue, int _count)
	{
		this.ingredients.Add(new ItemStack(_itemValue, _count));
	}

	/// <summary>
	/// Takes the ingredients from the stacks as many times as they allow, at most _max times (-1 no
	/// limit), and returns how many times.
	/// </summary>
	public int RemoveRecipeFromItemStack(ItemStack[] _stacks, int _max)
	{
		CraftingGrid craftingGrid = new CraftingGrid(_stacks, 0, 0);
		int times = 0;
		while ((_max < 0 || times < _max) && this.ingredients.Exists(i => i.count > 0) && craftingGrid.CanCraft(this))
		{
			craftingGrid.Remove(this, 1);
			times++;
		}
		return times;
	}
}
