/// <summary>
/// Callbacks for a stack added to, or removed from, an inventory grid slot.
/// </summary>
public interface IInvGridChangedListener
{
	void OnInvGridItemAdded(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack);

	void OnInvGridItemRemoved(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack);
}
