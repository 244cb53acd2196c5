using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The list of unlocked recipes beside the bag and belt grids, which it sets to show the player's
/// bag and belt. The recipes that the bag and belt hold the ingredients for are the craftable ones.
/// </summary>
public class NGuiListCraftableItems : MonoBehaviour
{
	public Transform InvGridBag;

	public Transform InvGridQuickAccess;

	public List<Recipe> recipes = new List<Recipe>();

	public List<Recipe> craftableRecipes = new List<Recipe>();

	private NGuiInvGrid bag;

	private NGuiInvGrid belt;

	protected void OnEnable()
	{
		EntityPlayerLocal player = GameManager.Instance.World.player;
		this.bag = this.InvGridBag.GetComponent<NGuiInvGrid>();
		this.belt = this.InvGridQuickAccess.GetComponent<NGuiInvGrid>();
		this.bag.SetContent(player.bag.GetSlots(), true);
		this.belt.SetContent(player.inventory.GetSlots(), true);
		this.RefreshCraftableItems();
	}

	public void AddRecipe(Recipe _recipe)
	{
		if (!this.recipes.Contains(_recipe))
		{
			this.recipes.Add(_recipe);
		}
	}

	public void UnlockRecipe(Recipe _recipe)
	{
		if (!CraftingManager.AlreadyCraftedList.Contains(_recipe.GetName()))
		{
			CraftingManager.AlreadyCraftedList.Add(_recipe.GetName());
		}
	}

	public void RefreshCraftableItems()
	{
		CraftingGrid inventory = new CraftingGrid(this.bag.GetItemStack().Concat(this.belt.GetItemStack()).ToArray(), 0, 0);
		this.craftableRecipes = this.recipes.FindAll(r => inventory.CanCraft(r));
	}
}
