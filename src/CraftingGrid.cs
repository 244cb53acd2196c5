using System;

/// <summary>
/// The rules of a grid of stacks against a recipe. It works on the array it is given.
/// </summary>
public class CraftingGrid
{
	private ItemStack[] items;

	public CraftingGrid(ItemStack[] _items, int _col, int _row)
	{
		this.items = _items;
	}

	/// <summary>
	/// Every counted ingredient is there. A wildcard forge recipe takes a grid whose items all
	/// share the forge category of the item it makes.
	/// </summary>
	public bool CanCraft(Recipe _recipe)
	{
		if (_recipe.wildcardForgeCategory)
		{
			string category = ItemClass.GetForId(_recipe.itemValueType).ForgeCategory;
			return Array.Exists(this.items, s => !s.IsEmpty()) && Array.TrueForAll(this.items, s => s.IsEmpty() || ItemClass.GetForId(s.itemValue.type).ForgeCategory == category);
		}
		return _recipe.ingredients.TrueForAll(i => i.count == 0 || this.countOf(i.itemValue.type) >= i.count);
	}

	public void Remove(Recipe _recipe, int _n)
	{
		foreach (ItemStack ingredient in _recipe.ingredients)
		{
			int left = ingredient.count * _n;
			for (int i = 0; i < this.items.Length && left > 0; i++)
			{
				if (!this.items[i].IsEmpty() && this.items[i].itemValue.type == ingredient.itemValue.type)
				{
					int taken = Math.Min(left, this.items[i].count);
					this.items[i].count -= taken;
					left -= taken;
					if (this.items[i].count == 0)
					{
						this.items[i].Clear();
					}
				}
			}
		}
	}

	/// <summary>
	/// Lays each counted ingredient, _n times its count, into the next empty slot.
	/// </summary>
	public void Add(Recipe _recipe, int _n)
	{
		foreach (ItemStack ingredient in _recipe.ingredients)
		{
			int slot = Array.FindIndex(this.items, s => s.IsEmpty());
			if (ingredient.count > 0 && slot >= 0)
			{
				this.items[slot] = new ItemStack(ingredient.itemValue.Clone(), ingredient.count * _n);
			}
		}
	}

	private int countOf(int _type)
	{
		int count = 0;
		foreach (ItemStack itemStack in this.items)
		{
			if (!itemStack.IsEmpty() && itemStack.itemValue.type == _type)
			{
				count += itemStack.count;
			}
		}
		return count;
	}
}
