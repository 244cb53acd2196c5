/// <summary>
/// The crafting panel's progress, saved and restored.
/// </summary>
public class CraftingData
{
	public ItemStack[] items;

	public ItemStack[] outputItems;

	public Recipe currentRecipeToCraft;

	public float currentRecipeTimer;

	public int totalLeftToCraft;

	public ulong lastWorldTick;

	public ulong savedWorldTick;

	public bool isCrafting;

	public Recipe lastRecipeToCraft;

	/// <summary>
	/// An ItemValue, so when set it carries its parts, attachments, wear and quality.
	/// </summary>
	public ItemValue repairedItem;

	public NGuiInvGridCrafting.BreakdownType breakDownType;

	public bool isItemPlacedByUser;
}
