using System;

/// <summary>
/// A row of item slots: the player's belt, and the bag through <see cref="Bag"/>.
/// </summary>
public class Inventory
{
	protected ItemStack[] slots;

	public Inventory(int _size)
	{
		this.slots = new ItemStack[_size];
		for (int i = 0; i < _size; i++)
		{
			this.slots[i] = ItemStack.Empty.Clone();
		}
	}

	public ItemStack[] GetSlots()
	{
		return this.slots;
	}

	public ItemStack GetItem(int _idx)
	{
		return this.slots[_idx];
	}

	/// <summary>
	/// True when the whole stack fits.
	/// </summary>
	public bool CanTakeItem(ItemStack _itemStack)
	{
		return Inventory.AddItem(ItemStack.Clone(this.slots), _itemStack.Clone());
	}

	public bool AddItem(ItemStack _itemStack)
	{
		return Inventory.AddItem(this.slots, _itemStack);
	}

	/// <summary>
	/// Tops up stacks of the same kind first, then fills empty slots, each up to the stack size.
	/// What is moved is taken off the stack's count; true when all of it fit.
	/// </summary>
	public static bool AddItem(ItemStack[] _slots, ItemStack _itemStack)
	{
		int stacknumber = ItemClass.GetForId(_itemStack.itemValue.type).Stacknumber.Value;
		for (int pass = 0; pass < 2; pass++)
		{
			for (int i = 0; i < _slots.Length && _itemStack.count > 0; i++)
			{
				bool isEmpty = _slots[i].IsEmpty();
				if ((pass == 0) ? (!isEmpty && _slots[i].CanStackWith(_itemStack)) : isEmpty)
				{
					if (isEmpty)
					{
						_slots[i] = new ItemStack(_itemStack.itemValue.Clone(), 0);
					}
					int moved = Math.Min(_itemStack.count, stacknumber - _slots[i].count);
					_slots[i].count += moved;
					_itemStack.count -= moved;
				}
			}
		}
		return _itemStack.count <= 0;
	}
}
