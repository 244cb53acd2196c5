/// <summary>
/// The crafting panel's output slot. An item the user drops in is marked as placed by the user.
/// </summary>
public class NGuiInvGridCrafted : NGuiInvGrid
{
	private bool isItemPlacedByUser;

	public bool IsItemPlacedByUser()
	{
		return this.isItemPlacedByUser;
	}

	public void SetIsItemPlacedByUser(bool _placed)
	{
		this.isItemPlacedByUser = _placed;
	}

	/// <summary>
	/// An item is placed only while the crafting grid is empty: its breakdown is laid into the grid
	/// from slot 0 on.
	/// </summary>
	public override bool IsDropEnabled()
	{
		return base.IsDropEnabled() && NGuiInvGridCrafting.Instance.IsItemStackEmpty();
	}

	public override void OnItemAdded(int _idx, ItemStack _itemStack)
	{
		this.isItemPlacedByUser = true;
		base.OnItemAdded(_idx, _itemStack);
	}

	/// <summary>
	/// The listeners still see the item as placed by the user; the mark goes after them.
	/// </summary>
	public override void OnItemRemoved(int _idx)
	{
		base.OnItemRemoved(_idx);
		this.isItemPlacedByUser = false;
	}
}
