/*
 * A count of one ItemValue. It is empty when the count is 0 or less or the type is 0, and Clear
 * returns it to that state.
 */
using System;

public class ItemStack
{
	/// <summary>
	/// Shares ItemValue.None, so callers clone it before changing it, as Inventory does.
	/// </summary>
	public static readonly ItemStack Empty = new ItemStack(ItemValue.None, 0);

	public ItemValue itemValue;

	public int count;

	public ItemStack(ItemValue _itemValue, int _count)
	{
		this.itemValue = _itemValue;
		this.count = _count;
	}

	public bool IsEmpty()
	{
		return this.count <= 0 || this.itemValue.IsEmpty();
	}

	public ItemStack Clone()
	{
		return new ItemStack(this.itemValue.Clone(), this.count);
	}

	public static ItemStack[] Clone(ItemStack[] _stacks)
	{
		return Array.ConvertAll(_stacks, s => s.Clone());
	}

	public void Clear()
	{
		// Clones None so that later changes to this stack's value leave the shared None untouched.
		this.itemValue = ItemValue.None.Clone();
		this.count = 0;
	}

	public bool CanStackWith(ItemStack _other)
	{
		return this.itemValue.type == _other.itemValue.type && ItemClass.GetForId(this.itemValue.type).CanStack();
	}
}
