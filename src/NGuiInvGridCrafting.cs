/*
 * Runs a crafting panel: the grid's stacks are matched to a recipe, or turned into a repair,
 * forge-scrap or weapon-disassembly job, and finished output goes to the player's bag or belt, or
 * onto the ground. Grid edits and output-slot events (received as an IInvGridChangedListener) feed
 * UpdateCraftedItem, which picks currentRecipeToCraft, counts totalLeftToCraft and fills the
 * preview labels. StartCrafting checks for room and sets isCrafting; Update then counts
 * currentRecipeTimer down and calls setOutputItem whenever a unit is due. breakDownType records
 * whether the grid shows a disassembled item (Part) or scrap ingredients (Recipe), and it changes
 * how later edits are handled. GetCraftingData and SetCraftingData snapshot and restore this
 * state, shifting the tick baseline so the elapsed time carries over.
 */
using System;
using UnityEngine;

public class NGuiInvGridCrafting : NGuiInvGrid, INGuiButtonOnClick, IInvGridChangedListener
{
	/// <summary>
	/// Set by Initialize, so it refers to the panel that was initialized last.
	/// </summary>
	public static NGuiInvGridCrafting Instance;

	public Transform CraftedGrid;

	public Transform RecipeList;

	public Transform btnCraft;

	public Transform sprPreview;

	public Transform sprPreviewFilled;

	public Transform sprPreviewPercentage;

	public Transform lblTimeValue;

	public Transform lblCountValue;

	public Transform lblOutput;

	public NGuiInvGridCrafted uiInvGridCraftedItem;

	public NGuiInvGrid uiBag;

	public NGuiInvGrid uiQuickAccess;

	private UISprite sprPreviewImage;

	private UISprite sprCraftingProgress;

	private UISprite sprCraftingProgressPercentage;

	private UILabel lblTime;

	private UILabel lblCount;

	private UILabel lblOutputName;

	private NGuiListCraftableItems uiListCraftableItems;

	private GameManager gameManager;

	private bool isCrafting;

	/// <summary>
	/// Game-timer tick count at which elapsed crafting time was last measured; Update subtracts it
	/// from the current ticks and then moves it forward to now.
	/// </summary>
	private ulong deltaWorldTick;

	/// <summary>
	/// Recipe runs still to perform; the output item count is this times the recipe's count.
	/// </summary>
	private int totalLeftToCraft;

	/// <summary>
	/// Seconds left on the unit being crafted; -1 means unset and makes resetTimers reload it from
	/// GetModifiedRecipeTime.
	/// </summary>
	private float currentRecipeTimer;

	private Recipe currentRecipeToCraft;

	private Recipe lastRecipeToCraft;

	/// <summary>
	/// Copy of the worn item with its wear already lowered by repairItemUsingTool; setOutputItem
	/// hands this out instead of a new item and then empties it.
	/// </summary>
	private ItemValue repairedItem;

	private NGuiInvGridCrafting.BreakdownType breakDownType;

	private Recipe lastCraftingPreview;

	/// <summary>
	/// Set by UpdateCraftedItem when the recipe's name is not in
	/// CraftingManager.AlreadyCraftedList; updateExp consumes it on the first output.
	/// </summary>
	private bool isUnlockRecipe;

	private bool isGiveExp;

	/// <summary>
	/// One-shot flag from SetSelectedRecipe: the next UpdateCraftedItem keeps the chosen recipe
	/// instead of matching the grid, then clears the flag.
	/// </summary>
	private bool isRecipeFromList;

	/// <summary>
	/// Earliest realtimeSinceStartup at which the craft button is accepted again; each accepted
	/// click pushes it 0.1 s ahead.
	/// </summary>
	private float lastSpacebarTime;

	/// <summary>
	/// None is normal crafting; Part means the grid holds the parts and attachments of the item
	/// placed in the output slot; Recipe means the grid holds that item's scrap ingredients.
	/// </summary>
	public enum BreakdownType
	{
		None,
		Part,
		Recipe
	}

	public enum UpdateCraftedItemReason
	{
		None,
		CraftingAdded,
		CraftingRemoved,
		CraftedRemoved
	}

	protected override void Awake()
	{
		base.Awake();
		this.breakDownType = NGuiInvGridCrafting.BreakdownType.None;
		// Paired with the unsubscribe in OnDestroy so a destroyed panel is not called on later
		// world changes.
		GameManager.Instance.OnWorldChanged += this.Instance_onWorldChanged;
	}

	/// <summary>
	/// Drops every recipe reference when the world changes and blanks the output name label.
	/// </summary>
	private void Instance_onWorldChanged(World _world)
	{
		this.currentRecipeToCraft = null;
		this.lastRecipeToCraft = null;
		this.lastCraftingPreview = null;
		this.setRecipeName();
	}

	private void OnDestroy()
	{
		// Skips the unsubscribe when the game manager no longer exists, so teardown order does not
		// throw.
		if (GameManager.Instance != null)
		{
			GameManager.Instance.OnWorldChanged -= this.Instance_onWorldChanged;
		}
	}

	/// <summary>
	/// Must run before the panel is enabled or updated, because OnEnable, Update and the reset
	/// helpers use the sprites and labels fetched here. It also registers this panel as the output
	/// grid's change listener and as the craft button's click handler.
	/// </summary>
	public void Initialize()
	{
		NGuiInvGridCrafting.Instance = this;
		this.gameManager = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		this.grid = base.transform.Find("Grid").transform;
		this.uiGrid = this.grid.gameObject.GetComponent<UIGrid>();
		this.uiGrid.maxPerLine = this.col;
		if (this.CraftedGrid)
		{
			this.uiInvGridCraftedItem = this.CraftedGrid.GetComponent<NGuiInvGridCrafted>();
			this.uiInvGridCraftedItem.AddChangeListener(this);
		}
		if (this.RecipeList)
		{
			this.uiListCraftableItems = this.RecipeList.GetComponent<NGuiListCraftableItems>();
		}
		if (this.btnCraft)
		{
			this.btnCraft.GetComponent<NGuiButtonOnClickHandler>().OnClickDelegate = this;
		}
		if (this.sprPreview)
		{
			this.sprPreviewImage = this.sprPreview.GetComponent<UISprite>();
		}
		if (this.sprPreviewFilled)
		{
			this.sprCraftingProgress = this.sprPreviewFilled.GetComponent<UISprite>();
		}
		if (this.sprPreviewPercentage)
		{
			this.sprCraftingProgressPercentage = this.sprPreviewPercentage.GetComponent<UISprite>();
		}
		if (this.lblCountValue)
		{
			this.lblCount = this.lblCountValue.GetComponent<UILabel>();
		}
		if (this.lblTimeValue)
		{
			this.lblTime = this.lblTimeValue.GetComponent<UILabel>();
		}
		if (this.lblOutput)
		{
			this.lblOutputName = this.lblOutput.GetComponent<UILabel>();
		}
		// The bag and belt grids come from the recipe list component, so RecipeList must be
		// assigned for this step.
		if (this.uiListCraftableItems.InvGridBag != null)
		{
			this.uiBag = this.uiListCraftableItems.InvGridBag.GetComponent<NGuiInvGrid>();
		}
		if (this.uiListCraftableItems.InvGridQuickAccess != null)
		{
			this.uiQuickAccess = this.uiListCraftableItems.InvGridQuickAccess.GetComponent<NGuiInvGrid>();
		}
	}

	/// <summary>
	/// Refreshes both grids, then restores the view. A user-placed item in the output slot in Part
	/// mode is disassembled again. With no recipe the preview is hidden and the timer is unset.
	/// Otherwise the recipe is evaluated again.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		this.UpdateContent();
		this.uiInvGridCraftedItem.UpdateContent();
		if (this.breakDownType == NGuiInvGridCrafting.BreakdownType.Part && this.uiInvGridCraftedItem.IsItemPlacedByUser() && !this.uiInvGridCraftedItem.GetItemStack()[0].IsEmpty())
		{
			Recipe firstWeaponPartRecipe = CraftingManager.GetFirstWeaponPartRecipe(this.uiInvGridCraftedItem.GetItemStack()[0].itemValue);
			this.currentRecipeToCraft = firstWeaponPartRecipe;
			if (firstWeaponPartRecipe != null)
			{
				this.breakDownPartBasedItem(firstWeaponPartRecipe);
				this.updateGridBackgroundForRecipePreview(firstWeaponPartRecipe);
				return;
			}
		}
		else if (this.currentRecipeToCraft == null)
		{
			this.sprPreviewImage.gameObject.SetActive(false);
			this.sprCraftingProgress.gameObject.SetActive(false);
			this.currentRecipeTimer = -1f;
		}
		else
		{
			// UpdateCraftedItem can reload the timer with the full recipe time when nothing is
			// crafting, so the saved value is put back to keep partial progress made before the
			// panel was disabled.
			float savedTimer = this.currentRecipeTimer;
			this.UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason.None);
			this.currentRecipeTimer = savedTimer;
		}
		this.updateGridBackgroundForRecipe(false);
	}

	protected override void createSlots()
	{
		base.createSlots();
		this.updateGridBackgroundForRecipe(false);
	}

	/// <summary>
	/// In Recipe mode the grid shows scrap ingredients. Any count change cancels that preview and
	/// clears the output slot before the count is applied. The grid is then matched again.
	/// </summary>
	public override void OnItemCountChanged(int _idx, int _count)
	{
		base.OnItemCountChanged(_idx, _count);
		if (this.breakDownType == NGuiInvGridCrafting.BreakdownType.Recipe)
		{
			this.uiInvGridCraftedItem.GetItemStack()[0] = ItemStack.Empty.Clone();
			this.uiInvGridCraftedItem.SetIsItemPlacedByUser(false);
			this.uiInvGridCraftedItem.UpdateContent();
			this.items[_idx].count = _count;
			this.UpdateContent();
			this.breakDownType = NGuiInvGridCrafting.BreakdownType.None;
		}
		this.UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason.None);
	}

	/// <summary>
	/// Taking a piece out of a disassembled item cancels Part mode and empties the output slot. If
	/// the remaining grid no longer satisfies the current recipe, crafting stops and the timers,
	/// count, recipe and name are all reset.
	/// </summary>
	public override void OnItemRemoved(int _idx)
	{
		base.OnItemRemoved(_idx);
		if (this.breakDownType == NGuiInvGridCrafting.BreakdownType.Part)
		{
			this.uiInvGridCraftedItem.ClearItemStack();
			this.uiInvGridCraftedItem.SetIsItemPlacedByUser(false);
			this.uiInvGridCraftedItem.UpdateContent();
			this.breakDownType = NGuiInvGridCrafting.BreakdownType.None;
		}
		// CraftingGrid is built over the live items array, so CanCraft reads the stacks as they
		// are after the removal.
		if (this.currentRecipeToCraft == null || !new CraftingGrid(this.items, this.col, this.row).CanCraft(this.currentRecipeToCraft))
		{
			this.isCrafting = false;
			this.sprCraftingProgress.fillAmount = 0f;
			this.sprCraftingProgressPercentage.fillAmount = 0f;
			this.sprPreviewImage.gameObject.SetActive(false);
			this.sprCraftingProgress.gameObject.SetActive(false);
			this.resetTimers();
			this.resetOutputCount();
			this.resetCurrentRecipe();
			this.setRecipeName();
		}
	}

	/// <summary>
	/// Adding anything to a disassembled item's grid cancels Part mode in the same way, and then
	/// the grid is matched again.
	/// </summary>
	public override void OnItemAdded(int _idx, ItemStack _itemStack)
	{
		base.OnItemAdded(_idx, _itemStack);
		if (this.breakDownType == NGuiInvGridCrafting.BreakdownType.Part)
		{
			this.uiInvGridCraftedItem.ClearItemStack();
			this.uiInvGridCraftedItem.SetIsItemPlacedByUser(false);
			this.uiInvGridCraftedItem.UpdateContent();
			this.breakDownType = NGuiInvGridCrafting.BreakdownType.None;
		}
		this.UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason.None);
	}

	public Recipe GetCraftableRecipe()
	{
		return this.currentRecipeToCraft;
	}

	/// <summary>
	/// True when any grid stack has the same item type as output slot 0.
	/// </summary>
	protected bool inputMatchesOutput()
	{
		foreach (ItemStack itemStack in this.items)
		{
			if (itemStack.itemValue.type.Equals(this.uiInvGridCraftedItem.GetItemStack()[0].itemValue.type))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first non-empty slot's ItemValue itself, or a fresh empty value when every slot
	/// is empty.
	/// </summary>
	protected ItemValue matchingInputItem()
	{
		foreach (ItemStack itemStack in this.items)
		{
			if (!itemStack.itemValue.IsEmpty())
			{
				return itemStack.itemValue;
			}
		}
		return ItemValue.None.Clone();
	}

	/// <summary>
	/// Applies the CraftTimer game stat: 0 makes crafting instant and 2 halves the time (a 30 s
	/// recipe takes 15 s). Other values keep the recipe time. Returns -1 when no recipe is
	/// selected.
	/// </summary>
	protected float GetModifiedRecipeTime()
	{
		float recipeTime = -1f;
		if (this.currentRecipeToCraft != null)
		{
			recipeTime = this.currentRecipeToCraft.craftingTime;
			if (GameStats.GetInt(EnumGameStats.CraftTimer) == 0)
			{
				recipeTime = 0f;
			}
			else if (GameStats.GetInt(EnumGameStats.CraftTimer) == 2)
			{
				recipeTime /= 2f;
			}
		}
		return recipeTime;
	}

	/// <summary>
	/// With no recipe, shows a zero timer and clears the timer and the run count. The tick baseline
	/// is always moved to now so idle time is not counted later. An unset timer is reloaded, but it
	/// stays -1 while there is no recipe.
	/// </summary>
	protected void resetTimers()
	{
		if (this.currentRecipeToCraft == null)
		{
			this.lblTime.text = string.Format(Localization.Get("crafting_timer", string.Empty), 0, 0, 0);
			this.currentRecipeTimer = -1f;
			this.totalLeftToCraft = 0;
		}
		this.deltaWorldTick = GameTimer.Instance.ticks;
		if (this.currentRecipeTimer == -1f)
		{
			this.currentRecipeTimer = this.GetModifiedRecipeTime();
		}
	}

	/// <summary>
	/// Resets the count label only when no recipe is selected.
	/// </summary>
	protected void resetOutputCount()
	{
		if (this.currentRecipeToCraft == null)
		{
			this.lblCount.text = "0";
		}
	}

	protected void resetCurrentRecipe()
	{
		this.sprCraftingProgress.fillAmount = 0f;
		this.sprCraftingProgressPercentage.fillAmount = 0f;
		this.currentRecipeToCraft = null;
		this.sprPreviewImage.gameObject.SetActive(false);
		this.sprCraftingProgress.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called first in every Update: crafting stops as soon as the recipe is gone or the grid is
	/// empty, and the timers and count label are reset.
	/// </summary>
	protected bool checkIsCraftingValid()
	{
		this.isCrafting = (this.isCrafting && this.currentRecipeToCraft != null && !this.IsItemStackEmpty());
		if (!this.isCrafting)
		{
			this.resetTimers();
			this.resetOutputCount();
		}
		return this.isCrafting;
	}

	/// <summary>
	/// While crafting, if the output slot holds something that cannot take the recipe's output, a
	/// tooltip is shown and the slot is moved to the bag or belt, returning true. Otherwise a zero
	/// tick baseline is set to now.
	/// </summary>
	protected bool checkIsOutputValid()
	{
		this.setRecipeName();
		if (this.isCrafting && !this.isOutputEmpty() && !this.checkOutputMatchesAndCanStack())
		{
			GameManager.ShowTooltip(this.player, "xuiCraftOutputAlreadyInInventory");
			this.putOutputInBagOrQuickAccess();
			return true;
		}
		if (this.deltaWorldTick == 0UL)
		{
			this.deltaWorldTick = GameTimer.Instance.ticks;
		}
		return false;
	}

	protected bool checkOutputMatchesAndCanStack()
	{
		// Both sides are always evaluated because the operator below is the non-short-circuit &;
		// the output must be the same type and stackable.
		bool isSameItem = this.currentRecipeToCraft.itemValueType == this.uiInvGridCraftedItem.GetItemStack()[0].itemValue.type;
		return isSameItem & ItemClass.list[this.currentRecipeToCraft.itemValueType].CanStack();
	}

	protected void setRecipeName()
	{
		if (this.currentRecipeToCraft == null)
		{
			this.lblOutputName.text = string.Empty;
			return;
		}
		this.lblOutputName.text = Localization.Get(this.currentRecipeToCraft.GetName(), string.Empty);
	}

	/// <summary>
	/// Makes the units that are due and pays them out. The output is the repaired item, a
	/// part-based item built from grid parts, or a new item whose quality is rolled from skill. The
	/// overdue time decides how many units are finished; then ingredients are removed, output is
	/// split into full stacks, and the next unit is either started or crafting stops.
	/// </summary>
	protected void setOutputItem()
	{
		ItemValue itemValue = ItemValue.None.Clone();
		if (this.repairedItem != null && !this.repairedItem.IsEmpty() && !this.repairedItem.Equals(ItemValue.None))
		{
			itemValue = this.repairedItem.Clone();
			this.repairedItem = ItemValue.None.Clone();
			// Repairs give crafting-skill experience and do not roll quality; the item keeps its
			// own values.
			if (this.player.Skills != null)
			{
				Skill skill = this.player.Skills.GetSkill(itemValue.type, false);
				ItemClass forId = ItemClass.GetForId(itemValue.type);
				if (skill != null && forId != null)
				{
					skill.AddExperience(forId.CraftingSkillExp, true, -1, true);
				}
			}
		}
		else
		{
			itemValue = new ItemValue(this.currentRecipeToCraft.itemValueType, false);
			if (ItemClass.GetForId(itemValue.type).HasParts)
			{
				// For each part index, the first grid item whose class Part equals that index is
				// copied in. An index with no matching item keeps whatever the new ItemValue
				// already holds.
				for (int i = 0; i < itemValue.Parts.Length; i++)
				{
					for (int j = 0; j < this.items.Length; j++)
					{
						if (!this.items[j].IsEmpty())
						{
							if (ItemClass.GetForId(this.items[j].itemValue.type).Part == i)
							{
								itemValue.Parts[i] = this.items[j].itemValue.Clone();
								break;
							}
						}
					}
				}
				for (int k = 0; k < this.items.Length; k++)
				{
					if (!this.items[k].IsEmpty())
					{
						for (int l = 0; l < this.currentRecipeToCraft.ingredients.Count; l++)
						{
							ItemStack itemStack = this.currentRecipeToCraft.ingredients[l];
							// Ingredients with a recipe count of 0 act as attachments: each
							// matching grid item is appended to a copy of the attachment array
							// grown by one, and one unit of it is taken from the grid.
							if (itemStack.itemValue.type == this.items[k].itemValue.type && itemStack.count == 0)
							{
								int attachmentCount = itemValue.Attachments.Length;
								ItemValue[] attachments = new ItemValue[attachmentCount + 1];
								for (int m = 0; m < attachmentCount; m++)
								{
									attachments[m] = itemValue.Attachments[m].Clone();
								}
								attachments[attachmentCount] = this.items[k].itemValue.Clone();
								itemValue.Attachments = attachments;
								this.items[k].count--;
								if (this.items[k].count == 0)
								{
									this.items[k].Clear();
								}
								break;
							}
						}
					}
				}
			}
			else if (ItemClass.GetForId(itemValue.type).HasQuality)
			{
				Skill skill = this.player.Skills.GetSkill(itemValue.type, false);
				ItemClass forId = ItemClass.GetForId(itemValue.type);
				float quality = 0f;
				if (skill != null && forId != null)
				{
					// Quality comes from skill progress: level 10 at 50% gives 9*6 + trunc(0.5*6)
					// = 57. Without a skill it is player level * 10 plus a random 0..49. Either
					// way it is clamped to 1..600.
					quality = (skill.Level - 1) * 6 + (int)(skill.PercentThisLevel * 6f);
					skill.AddExperience(forId.CraftingSkillExp, true, -1, true);
				}
				else
				{
					quality = this.player.GetLevel() * 10 + UnityEngine.Random.Range(0, 50);
				}
				itemValue.Quality = Mathf.Clamp((int)quality, 1, 600);
			}
		}
		int craftedCount;
		if (this.GetModifiedRecipeTime() == 0f)
		{
			craftedCount = this.totalLeftToCraft;
		}
		else
		{
			// The timer is at or below zero here, and each whole recipe time of overshoot is one
			// more finished unit. A 10 s recipe with the timer at -25 gives 1 + trunc(25/10) = 3,
			// clamped to the runs left. Instant crafting finishes all of them.
			craftedCount = 1 + (int)Math.Truncate(Mathf.Abs(this.currentRecipeTimer) / this.GetModifiedRecipeTime());
			craftedCount = Mathf.Clamp(craftedCount, 0, this.totalLeftToCraft);
		}
		// The ingredients of craftedCount runs are removed from the live grid, and SetContent then
		// pushes the result to the slots.
		new CraftingGrid(this.items, this.col, this.row).Remove(this.currentRecipeToCraft, craftedCount);
		this.SetContent(this.items);
		int outputCount = craftedCount * this.currentRecipeToCraft.count;
		int stackSize = ItemClass.GetForId(this.currentRecipeToCraft.itemValueType).Stacknumber.Value;
		// Output larger than a stack is paid out in full stacks: 3 runs of a 5-item recipe with a
		// stack size of 10 give 15, which is one stack of 10 and then 5. Quality is rolled again
		// after each full stack.
		while (outputCount > stackSize)
		{
			this.putItemStackInBagOrQuickAccess(new ItemStack(itemValue.Clone(), stackSize));
			outputCount -= stackSize;
			if (ItemClass.GetForId(itemValue.type).HasQuality)
			{
				Skill skill = this.player.Skills.GetSkill(itemValue.type, false);
				ItemClass forId = ItemClass.GetForId(itemValue.type);
				float quality = 0f;
				if (skill != null && forId != null)
				{
					quality = (skill.Level - 1) * 6 + (int)(skill.PercentThisLevel * 6f);
					skill.AddExperience(forId.CraftingSkillExp, true, -1, true);
				}
				else
				{
					quality = this.player.GetLevel() * 10 + UnityEngine.Random.Range(0, 50);
				}
				itemValue.Quality = Mathf.Clamp((int)quality, 1, 600);
			}
		}
		if (outputCount > 0)
		{
			this.putItemStackInBagOrQuickAccess(new ItemStack(itemValue.Clone(), outputCount));
		}
		this.totalLeftToCraft -= craftedCount;
		if (craftedCount > 0)
		{
			Audio.Manager.BroadcastPlay("UIPopup");
			this.updateExp(craftedCount);
			this.uiListCraftableItems.RefreshCraftableItems();
		}
		// For a timed recipe with runs left, the timer restarts only if the next unit's output has
		// room; otherwise crafting pauses here.
		if (this.totalLeftToCraft > 0)
		{
			if (this.GetModifiedRecipeTime() != 0f)
			{
				if (!this.canPlaceItemStackInBagOrQuickAccess(new ItemStack(itemValue.Clone(), this.currentRecipeToCraft.count), true))
				{
					this.isCrafting = false;
				}
				else
				{
					this.currentRecipeTimer = this.GetModifiedRecipeTime();
				}
				return;
			}
		}
		// When every run is done, everything is reset and the grid is matched again for whatever
		// is left in it.
		if (this.totalLeftToCraft == 0)
		{
			this.isCrafting = false;
			this.currentRecipeTimer = -1f;
			this.resetCurrentRecipe();
			this.resetTimers();
			this.resetOutputCount();
			this.UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason.None);
		}
	}

	/// <summary>
	/// The first output of a recipe that has not been crafted before adds and unlocks it in the
	/// recipe list, and that unit earns no experience. With 3 units and an unlock, experience is 2
	/// * craftExpGain.
	/// </summary>
	protected void updateExp(int craftCount)
	{
		if (this.currentRecipeToCraft != null && this.uiListCraftableItems != null)
		{
			if (this.isUnlockRecipe)
			{
				this.uiListCraftableItems.AddRecipe(this.currentRecipeToCraft);
				this.uiListCraftableItems.UnlockRecipe(this.currentRecipeToCraft);
				this.isUnlockRecipe = false;
				craftCount--;
			}
			if (this.isGiveExp && craftCount > 0)
			{
				this.player.AddExp(this.currentRecipeToCraft.craftExpGain * craftCount);
			}
		}
	}

	/// <summary>
	/// Counts the runs the grid allows on a cloned copy, so the real stacks stay untouched. Zero
	/// stops crafting and clears the recipe.
	/// </summary>
	protected void UpdateCraftingCount()
	{
		this.totalLeftToCraft = ((!new CraftingGrid(this.items, this.col, this.row).CanCraft(this.currentRecipeToCraft)) ? 0 : this.currentRecipeToCraft.RemoveRecipeFromItemStack(ItemStack.Clone(this.items), -1));
		if (this.totalLeftToCraft <= 0)
		{
			this.isCrafting = false;
			this.resetCurrentRecipe();
		}
	}

	protected ulong getTicksPassed()
	{
		// Unsigned difference; it assumes the baseline is not ahead of the current tick count.
		return GameTimer.Instance.ticks - this.deltaWorldTick;
	}

	/// <summary>
	/// Integer division by 20 keeps whole multiples only, and the result is used as seconds. For
	/// example, 45 ticks give 2, minus this frame's deltaTime.
	/// </summary>
	protected float getSecondsPassed()
	{
		return this.getTicksPassed() / 20UL - Time.deltaTime;
	}

	/// <summary>
	/// Remainder of elapsed time within one recipe period, or 0 for instant recipes.
	/// </summary>
	protected float getTimeLeft()
	{
		if (this.GetModifiedRecipeTime() != 0f)
		{
			return this.getSecondsPassed() % this.GetModifiedRecipeTime();
		}
		return 0f;
	}

	/// <summary>
	/// Whole units that fit in the elapsed time; for instant recipes a fixed 64 is returned.
	/// </summary>
	protected int getInstantCraftAmount()
	{
		if (this.GetModifiedRecipeTime() != 0f)
		{
			return (int)(this.getSecondsPassed() / this.GetModifiedRecipeTime());
		}
		return 64;
	}

	protected int getTotalLeftToCraft()
	{
		return this.totalLeftToCraft;
	}

	/// <summary>
	/// Progress fill is 1 - timer / recipe time, so 3 s left of 12 shows 0.75. When not crafting,
	/// the preview sprites are hidden and the output slot's highlight is turned off.
	/// </summary>
	protected void updateOutputPreview()
	{
		if (this.isCrafting)
		{
			this.sprCraftingProgressPercentage.fillAmount = 1f - this.currentRecipeTimer / this.GetModifiedRecipeTime();
			this.sprCraftingProgress.fillAmount = this.sprCraftingProgressPercentage.fillAmount;
			return;
		}
		this.sprCraftingProgress.fillAmount = 0f;
		this.sprCraftingProgressPercentage.fillAmount = 0f;
		this.sprPreviewImage.gameObject.SetActive(false);
		this.sprCraftingProgress.gameObject.SetActive(false);
		if (this.uiInvGridCraftedItem != null)
		{
			this.uiInvGridCraftedItem.EnableBackground(0, false);
		}
	}

	protected void updateTotalTimeLeft()
	{
		// Time left is the runs after the current one times the recipe time, plus the current
		// timer. With 4 runs of 10 s and 6.5 s on the timer, that is 36.5 s, shown as 0 minutes
		// and 36 seconds.
		float timeLeft = (this.GetModifiedRecipeTime() != 0f) ? ((this.getTotalLeftToCraft() - 1f) * this.GetModifiedRecipeTime() + this.currentRecipeTimer) : 0f;
		timeLeft = ((timeLeft > 0f) ? timeLeft : 0f);
		int minutes = (int)timeLeft / 60;
		int seconds = (int)timeLeft % 60;
		// The second argument is a leading "0" for seconds under 10; the localized format decides
		// the layout.
		this.lblTime.text = string.Format(Localization.Get("crafting_timer", string.Empty), minutes, (seconds >= 10) ? string.Empty : "0", seconds);
	}

	protected void updateOutputCount()
	{
		if (this.currentRecipeToCraft != null)
		{
			this.lblCount.text = (this.getTotalLeftToCraft() * this.currentRecipeToCraft.count).ToString();
		}
	}

	/// <summary>
	/// Pushes output slot 0 to its widget only when its count differs from oldStackCount. The sound
	/// plays for every timed craft, and for an instant craft only once the grid is empty.
	/// </summary>
	protected void updateOutputStack(int oldStackCount)
	{
		if (oldStackCount != this.uiInvGridCraftedItem.GetItemStack()[0].count)
		{
			this.uiInvGridCraftedItem.SetContent(new ItemStack[]
			{
				this.uiInvGridCraftedItem.GetItemStack()[0]
			}, true);
			if ((this.GetModifiedRecipeTime() == 0f && this.IsItemStackEmpty()) || this.GetModifiedRecipeTime() != 0f)
			{
				Audio.Manager.BroadcastPlay("UIPopup");
			}
		}
	}

	/// <summary>
	/// Same countdown rule that Update applies inline: whole elapsed seconds when positive,
	/// otherwise the frame's deltaTime.
	/// </summary>
	protected void updateTimersDelta()
	{
		if (this.getSecondsPassed() > 0f)
		{
			this.currentRecipeTimer -= this.getSecondsPassed();
			return;
		}
		this.currentRecipeTimer -= Time.deltaTime;
	}

	protected void updateTimersTick()
	{
		this.deltaWorldTick = GameTimer.Instance.ticks;
	}

	/// <summary>
	/// Order matters: validity first, then the countdown, then the tick baseline moves to now so
	/// the same ticks are never subtracted twice. Any due output follows, then the labels. Because
	/// the baseline moves every frame, frame time normally drives the timer. Whole seconds apply
	/// only when 20 or more ticks passed, as after SetCraftingData.
	/// </summary>
	protected void Update()
	{
		if (!this.checkIsCraftingValid())
		{
			return;
		}
		if (this.getTicksPassed() / 20UL - Time.deltaTime > 0f)
		{
			this.currentRecipeTimer -= this.getTicksPassed() / 20UL - Time.deltaTime;
		}
		else
		{
			this.currentRecipeTimer -= Time.deltaTime;
		}
		this.deltaWorldTick = GameTimer.Instance.ticks;
		if (this.currentRecipeToCraft != null && (this.GetModifiedRecipeTime() == 0f || this.currentRecipeTimer <= 0f) && this.isCrafting)
		{
			this.setOutputItem();
		}
		this.updateTotalTimeLeft();
		this.updateOutputCount();
		this.updateOutputPreview();
	}

	/// <summary>
	/// Empties the grid of stacks that do not belong, moving each into the bag or belt and dropping
	/// any leftover. A forge-wildcard recipe removes weightless items; a normal recipe removes
	/// every type that is not an ingredient. With no recipe and no breakdown the whole grid is
	/// emptied. In a breakdown mode the output is returned and the grid is cleared.
	/// </summary>
	public void ClearBadItems()
	{
		if (this.currentRecipeToCraft != null && this.currentRecipeToCraft.wildcardForgeCategory && !this.IsItemStackEmpty())
		{
			for (int i = 0; i < this.items.Length; i++)
			{
				if (!this.items[i].IsEmpty() && ItemClass.GetForId(this.items[i].itemValue.type).GetWeight() == 0)
				{
					if (this.items[i].IsEmpty())
					{
						this.items[i] = ItemStack.Empty.Clone();
					}
					else
					{
						NGuiInvGrid.TransferItemStackToBagAndBeltNoUpdate(this.uiBag, this.uiQuickAccess, ref this.items[i], null, null);
						if (!this.items[i].IsEmpty())
						{
							this.dropItemStackOnGround(this.items[i].Clone());
							this.items[i].Clear();
						}
						else
						{
							this.items[i] = ItemStack.Empty.Clone();
						}
					}
				}
			}
			this.uiBag.UpdateContent();
			this.uiQuickAccess.UpdateContent();
		}
		else if (this.currentRecipeToCraft != null)
		{
			for (int j = 0; j < this.items.Length; j++)
			{
				bool isIngredient = false;
				for (int k = 0; k < this.currentRecipeToCraft.ingredients.Count; k++)
				{
					ItemStack itemStack = this.currentRecipeToCraft.ingredients[k];
					if (itemStack.itemValue.type == this.items[j].itemValue.type)
					{
						isIngredient = true;
						break;
					}
				}
				if (!isIngredient)
				{
					if (this.items[j].IsEmpty())
					{
						this.items[j] = ItemStack.Empty.Clone();
					}
					else
					{
						NGuiInvGrid.TransferItemStackToBagAndBeltNoUpdate(this.uiBag, this.uiQuickAccess, ref this.items[j], null, null);
						if (!this.items[j].IsEmpty())
						{
							this.dropItemStackOnGround(this.items[j].Clone());
							this.items[j].Clear();
						}
						else
						{
							this.items[j] = ItemStack.Empty.Clone();
						}
					}
				}
			}
			this.uiBag.UpdateContent();
			this.uiQuickAccess.UpdateContent();
		}
		else if (!this.isCrafting && this.breakDownType == NGuiInvGridCrafting.BreakdownType.None)
		{
			for (int l = 0; l < this.items.Length; l++)
			{
				if (this.items[l].IsEmpty())
				{
					this.items[l] = ItemStack.Empty.Clone();
				}
				else
				{
					NGuiInvGrid.TransferItemStackToBagAndBeltNoUpdate(this.uiBag, this.uiQuickAccess, ref this.items[l], null, null);
					if (!this.items[l].IsEmpty())
					{
						this.dropItemStackOnGround(this.items[l].Clone());
						this.items[l].Clear();
					}
					else
					{
						this.items[l] = ItemStack.Empty.Clone();
					}
				}
			}
			this.uiBag.UpdateContent();
			this.uiQuickAccess.UpdateContent();
		}
		else if (this.breakDownType != NGuiInvGridCrafting.BreakdownType.None)
		{
			this.putOutputInBagOrQuickAccess();
			for (int m = 0; m < this.items.Length; m++)
			{
				this.items[m].Clear();
			}
			this.uiBag.UpdateContent();
			this.uiQuickAccess.UpdateContent();
			this.resetCurrentRecipe();
			this.resetTimers();
			this.resetOutputCount();
			this.currentRecipeToCraft = null;
			this.setRecipeName();
		}
		this.SetContent(this.items);
		this.UpdateContent();
	}

	/// <summary>
	/// Chooses the recipe by matching a cloned grid, unless a list selection is pending or crafting
	/// is already running. In None mode the checks run in order: a repair gives 1 run, then the
	/// recipe's own run count, then a forge scrap job of 1 run. Finally it updates the preview,
	/// labels and the unlock and experience flags.
	/// </summary>
	public void UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason _reason = NGuiInvGridCrafting.UpdateCraftedItemReason.None)
	{
		if (this.uiInvGridCraftedItem == null)
		{
			return;
		}
		int recipeIndex = 0;
		if (!this.isRecipeFromList && !this.isCrafting)
		{
			this.currentRecipeToCraft = CraftingManager.GetCraftableRecipe(new CraftingGrid(ItemStack.Clone(this.items), this.col, this.row), out recipeIndex);
		}
		else
		{
			this.isRecipeFromList = false;
		}
		this.totalLeftToCraft = 0;
		float totalTime = 0f;
		float scrapCount = 0f;
		if (this.breakDownType == NGuiInvGridCrafting.BreakdownType.None)
		{
			if (this.repairItemUsingTool())
			{
				this.totalLeftToCraft = 1;
				totalTime = this.totalLeftToCraft * this.GetModifiedRecipeTime();
				this.currentRecipeTimer = this.GetModifiedRecipeTime();
			}
			else if (this.currentRecipeToCraft != null)
			{
				// Forge-wildcard recipes are never counted as normal runs; they fall through to
				// the scrap calculation.
				this.totalLeftToCraft = ((!this.currentRecipeToCraft.wildcardForgeCategory) ? this.currentRecipeToCraft.RemoveRecipeFromItemStack(ItemStack.Clone(this.items), -1) : 0);
				if (this.totalLeftToCraft <= 0 && this.breakDownItemToScrap(ref scrapCount, ref totalTime))
				{
					this.totalLeftToCraft = 1;
					this.currentRecipeTimer = this.GetModifiedRecipeTime();
					totalTime = this.currentRecipeTimer;
				}
				else if (this.totalLeftToCraft > 0)
				{
					totalTime = this.totalLeftToCraft * this.GetModifiedRecipeTime();
					if (!this.isCrafting)
					{
						this.currentRecipeTimer = this.GetModifiedRecipeTime();
					}
				}
			}
			else if (this.breakDownItemToScrap(ref scrapCount, ref totalTime))
			{
				this.totalLeftToCraft = 1;
				this.currentRecipeTimer = this.GetModifiedRecipeTime();
				totalTime = this.currentRecipeTimer;
			}
		}
		if (this.currentRecipeToCraft == null)
		{
			this.sprPreviewImage.gameObject.SetActive(false);
			this.sprCraftingProgressPercentage.fillAmount = 0f;
			this.currentRecipeTimer = -1f;
			this.isCrafting = false;
		}
		else
		{
			if (!this.isCrafting)
			{
				this.sprCraftingProgressPercentage.fillAmount = 0f;
			}
			this.sprPreviewImage.gameObject.SetActive(true);
			this.sprCraftingProgress.gameObject.SetActive(true);
			this.sprPreviewImage.spriteName = this.currentRecipeToCraft.GetIcon();
			this.sprCraftingProgress.spriteName = this.sprPreviewImage.spriteName;
			Color iconTint = ItemClass.GetForId(this.currentRecipeToCraft.itemValueType).GetIconTint();
			this.sprPreviewImage.color = new Color(iconTint.r, iconTint.g, iconTint.b, this.sprPreviewImage.color.a);
			this.sprCraftingProgress.color = new Color(iconTint.r, iconTint.g, iconTint.b, this.sprCraftingProgress.color.a);
		}
		if (this.totalLeftToCraft <= 0)
		{
			this.sprCraftingProgressPercentage.fillAmount = 0f;
			this.currentRecipeTimer = 0f;
			this.totalLeftToCraft = 0;
			totalTime = 0f;
		}
		totalTime = ((totalTime < 0f) ? 0f : totalTime);
		// Labels are rewritten only when idle, so the running countdown written by Update is not
		// replaced with the full total.
		if (!this.isCrafting)
		{
			this.lblCount.text = ((this.currentRecipeToCraft == null) ? 0 : (this.totalLeftToCraft * this.currentRecipeToCraft.count)).ToString();
			int minutes = (int)totalTime / 60;
			int seconds = (int)totalTime % 60;
			this.lblTime.text = string.Format(Localization.Get("crafting_timer", string.Empty), minutes, (seconds >= 10) ? string.Empty : "0", seconds);
		}
		if (this.currentRecipeToCraft != null)
		{
			this.lblOutputName.text = Localization.Get(this.currentRecipeToCraft.GetName(), string.Empty);
			if (this.uiListCraftableItems != null && !CraftingManager.AlreadyCraftedList.Contains(this.currentRecipeToCraft.GetName()))
			{
				this.isUnlockRecipe = true;
			}
			else
			{
				this.isUnlockRecipe = false;
			}
			if (this.currentRecipeToCraft.craftExpGain > 0)
			{
				this.isGiveExp = true;
			}
			else
			{
				this.isGiveExp = false;
			}
		}
		this.lastRecipeToCraft = this.currentRecipeToCraft;
		if (this.lastCraftingPreview != this.currentRecipeToCraft)
		{
			this.updateGridBackgroundForRecipePreview(this.currentRecipeToCraft);
		}
	}

	protected bool isOutputEmpty()
	{
		return this.uiInvGridCraftedItem.GetItemStack()[0].itemValue.IsEmpty();
	}

	/// <summary>
	/// Picking a different recipe restarts its timer, clears progress and stops crafting, and the
	/// output slot is moved into the bag or belt. Passing null clears the recipe first, so the
	/// block below is skipped.
	/// </summary>
	public void SetSelectedRecipe(Recipe _recipe, bool _isFromList = false)
	{
		this.isRecipeFromList = _isFromList;
		if (_recipe == null)
		{
			this.currentRecipeToCraft = null;
			this.currentRecipeTimer = -1f;
		}
		if (this.currentRecipeToCraft != _recipe)
		{
			this.currentRecipeToCraft = _recipe;
			this.lastRecipeToCraft = this.currentRecipeToCraft;
			this.currentRecipeTimer = this.GetModifiedRecipeTime();
			this.sprCraftingProgressPercentage.fillAmount = 0f;
			this.sprCraftingProgress.fillAmount = 0f;
			this.putOutputInBagOrQuickAccess();
			this.isCrafting = false;
		}
	}

	/// <summary>
	/// Shows a recipe's icon, tint and name without making it the current recipe.
	/// </summary>
	public void OutlineRecipe(Recipe _recipe)
	{
		if (_recipe == null)
		{
			return;
		}
		this.updateGridBackgroundForRecipePreview(_recipe);
		this.sprPreviewImage.gameObject.SetActive(true);
		this.sprCraftingProgress.gameObject.SetActive(true);
		this.sprPreviewImage.spriteName = _recipe.GetIcon();
		this.sprCraftingProgress.spriteName = this.sprPreviewImage.spriteName;
		Color iconTint = ItemClass.GetForId(_recipe.itemValueType).GetIconTint();
		this.sprPreviewImage.color = new Color(iconTint.r, iconTint.g, iconTint.b, this.sprPreviewImage.color.a);
		this.sprCraftingProgress.color = new Color(iconTint.r, iconTint.g, iconTint.b, this.sprCraftingProgress.color.a);
		this.lblOutputName.text = Localization.Get(_recipe.GetName(), string.Empty);
	}

	public void HightlightCraftedGrid()
	{
		this.uiInvGridCraftedItem.EnableBackground(0, true);
	}

	public void HightlightCraftingGrid()
	{
		this.updateGridBackgroundForRecipe(true);
	}

	/// <summary>
	/// False only when neither the bag nor the belt inventory can take the stack. The message names
	/// a block item by its block's localized name.
	/// </summary>
	public bool canPlaceItemStackInBagOrQuickAccess(ItemStack _itemStack, bool _showMessage = false)
	{
		if (!this.player.bag.CanTakeItem(_itemStack) && !this.player.inventory.CanTakeItem(_itemStack))
		{
			if (_showMessage)
			{
				string itemName = string.Empty;
				ItemClass forId = ItemClass.GetForId(_itemStack.itemValue.type);
				if (forId.IsBlock())
				{
					int type = Block.GetBlockValue(forId.GetItemName()).type;
					itemName = Block.list[type].GetLocalizedBlockName();
				}
				else
				{
					itemName = forId.GetLocalizedItemName();
				}
				GameManager.ShowTooltip(this.player, string.Format(Localization.Get("xuiCraftFailAlreadyInInventory", string.Empty), itemName));
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Moves each output stack into the bag or belt, dropping what does not fit, then refreshes the
	/// three grids. Finally it reports slot 0 as removed through the output grid's own
	/// OnItemRemoved.
	/// </summary>
	public void putOutputInBagOrQuickAccess()
	{
		ItemStack[] outputStacks = this.uiInvGridCraftedItem.GetItemStack();
		for (int i = 0; i < outputStacks.Length; i++)
		{
			ItemStack outputStack = outputStacks[i];
			if (!outputStack.IsEmpty())
			{
				NGuiInvGrid.TransferItemStackToBagAndBeltNoUpdate(this.uiBag, this.uiQuickAccess, ref outputStack, null, null);
			}
			if (!outputStack.IsEmpty())
			{
				this.dropItemStackOnGround(outputStack);
			}
			if (!outputStack.IsEmpty())
			{
				this.dropItemStackOnGround(outputStack);
			}
		}
		this.uiInvGridCraftedItem.SetContent(outputStacks, true);
		this.uiInvGridCraftedItem.UpdateContent();
		this.uiBag.UpdateContent();
		this.uiQuickAccess.UpdateContent();
		this.uiInvGridCraftedItem.OnItemRemoved(0);
	}

	/// <summary>
	/// Returns every grid stack to the bag, then to the belt inventory, and drops what neither
	/// takes at the player's position. Then it clears the grid.
	/// </summary>
	public void putItemsBackInBagAndQuickAccess()
	{
		if (!this.IsItemStackEmpty())
		{
			foreach (ItemStack itemStack in this.GetItemStack())
			{
				ItemStack itemStackCopy = itemStack.Clone();
				if (!itemStackCopy.IsEmpty() && !this.player.bag.AddItem(itemStackCopy) && !this.player.inventory.AddItem(itemStackCopy))
				{
					GameManager.Instance.ItemDropServer(itemStackCopy, this.player.GetPosition(), new Vector3(0.5f, 0f, 0.5f), -1, 60f);
				}
			}
			this.ClearItemStack();
			this.UpdateContent();
		}
	}

	/// <summary>
	/// Moves one stack into the bag or belt through the shared transfer helper, drops the remainder
	/// and refreshes both grids.
	/// </summary>
	protected void putItemStackInBagOrQuickAccess(ItemStack item)
	{
		if (!item.IsEmpty())
		{
			NGuiInvGrid.TransferItemStackToBagAndBeltNoUpdate(this.uiBag, this.uiQuickAccess, ref item, null, null);
		}
		if (!item.IsEmpty())
		{
			this.dropItemStackOnGround(item);
		}
		this.uiBag.UpdateContent();
		this.uiQuickAccess.UpdateContent();
	}

	protected void updateGridBackgroundForRecipe(bool _bForgeHightlightAll)
	{
	}

	protected void updateGridBackgroundForRecipePreview(Recipe _recipeToPreview)
	{
	}

	/// <summary>
	/// Matches on item type only; the count is ignored.
	/// </summary>
	public bool PlayerHasIngredient(int _itemType)
	{
		foreach (ItemStack itemStack in this.uiBag.GetItemStack())
		{
			if (itemStack.itemValue.type == _itemType)
			{
				return true;
			}
		}
		foreach (ItemStack itemStack in this.uiQuickAccess.GetItemStack())
		{
			if (itemStack.itemValue.type == _itemType)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsOutputItemPlacedByUser()
	{
		return !(this.uiInvGridCraftedItem == null) && this.uiInvGridCraftedItem.IsItemPlacedByUser();
	}

	/// <summary>
	/// Taking back an item the user had placed in the output slot wipes the grid of its parts or
	/// scrap and resets the recipe state. Any removal from the output slot returns the mode to
	/// None.
	/// </summary>
	public void OnOutputItemRemoved(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack)
	{
		if (_invGrid == this.uiInvGridCraftedItem)
		{
			Audio.Manager.BroadcastPlay("ui_craft_100percent");
			if (this.uiInvGridCraftedItem.IsItemPlacedByUser())
			{
				for (int i = 0; i < this.items.Length; i++)
				{
					this.items[i] = ItemStack.Empty.Clone();
				}
				this.SetContent(this.items, true);
				this.currentRecipeToCraft = null;
				this.resetCurrentRecipe();
				this.resetTimers();
				this.resetOutputCount();
				this.setRecipeName();
			}
			this.breakDownType = NGuiInvGridCrafting.BreakdownType.None;
			if (this.uiInvGridCraftedItem.IsItemPlacedByUser())
			{
				this.ClearItemStack();
			}
		}
	}

	/// <summary>
	/// An item dropped into the output slot is first tried as a part-based item to disassemble
	/// (Part mode). Otherwise the ingredients of its scrap recipe, times the stack count, are added
	/// to the grid. The mode becomes Recipe even when no scrap recipe is found.
	/// </summary>
	public void OnOutputItemAdded(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack)
	{
		if (_invGrid == this.uiInvGridCraftedItem)
		{
			Recipe firstWeaponPartRecipe = CraftingManager.GetFirstWeaponPartRecipe(_itemStack.itemValue);
			if (this.breakDownPartBasedItem(firstWeaponPartRecipe))
			{
				Audio.Manager.BroadcastPlay("UIComponentCollapse");
				this.OutlineRecipe(firstWeaponPartRecipe);
				this.breakDownType = NGuiInvGridCrafting.BreakdownType.Part;
				return;
			}
			firstWeaponPartRecipe = CraftingManager.GetFirstScrapableRecipe(_itemStack.itemValue);
			if (firstWeaponPartRecipe != null)
			{
				this.OutlineRecipe(firstWeaponPartRecipe);
				new CraftingGrid(this.items, this.col, this.row).Add(firstWeaponPartRecipe, _itemStack.count);
				this.SetContent(this.items);
				Audio.Manager.BroadcastPlay("UIComponentCollapse");
			}
			this.breakDownType = NGuiInvGridCrafting.BreakdownType.Recipe;
		}
	}

	/// <summary>
	/// Applies only to forge-wildcard recipes. The current recipe becomes a stub that outputs the
	/// forge item and takes every weighted grid stack as an ingredient. Its count is the truncated
	/// sum of count * weight ratio: 10 items of weight 5 into an output of weight 2 give 25 units.
	/// Each unit takes 0.2 of the original crafting time. Any weightless item aborts the job and
	/// clears the recipe.
	/// </summary>
	protected bool breakDownItemToScrap(ref float leftToCraft, ref float totalTimeLeft)
	{
		if (this.currentRecipeToCraft == null || !this.currentRecipeToCraft.wildcardForgeCategory)
		{
			return false;
		}
		ItemValue itemValue = new ItemValue(this.currentRecipeToCraft.itemValueType, false);
		float timePerUnit = this.currentRecipeToCraft.craftingTime * 0.2f;
		bool hasWeightless = false;
		this.currentRecipeToCraft = this.createRecipeStub(0, false, string.Empty, 0, false);
		this.currentRecipeToCraft.itemValueType = itemValue.type;
		for (int i = 0; i < this.items.Length; i++)
		{
			if (!this.items[i].IsEmpty())
			{
				if (ItemClass.GetForId(this.items[i].itemValue.type).GetWeight() != 0)
				{
					leftToCraft += this.items[i].count * ((float)ItemClass.GetForId(this.items[i].itemValue.type).GetWeight() / ItemClass.GetForId(itemValue.type).GetWeight());
					this.currentRecipeToCraft.AddIngredient(this.items[i].itemValue.Clone(), this.items[i].count);
				}
				else if (Block.list[this.items[i].itemValue.ToBlockValue().type].GetWeight() > 0)
				{
					leftToCraft += this.items[i].count * ((float)Block.list[this.items[i].itemValue.ToBlockValue().type].GetWeight() / ItemClass.GetForId(itemValue.type).GetWeight());
					this.currentRecipeToCraft.AddIngredient(this.items[i].itemValue.Clone(), this.items[i].count);
				}
				else
				{
					hasWeightless = true;
				}
			}
		}
		if (!hasWeightless)
		{
			totalTimeLeft += (int)leftToCraft * timePerUnit;
			this.currentRecipeToCraft.count = (int)leftToCraft;
			this.currentRecipeToCraft.craftingTime = (int)totalTimeLeft;
			return true;
		}
		this.currentRecipeToCraft = null;
		return false;
	}

	/// <summary>
	/// Disassembles the user-placed item in the output slot. Meta, used here as the loaded ammo
	/// count, is set to 0 and returned as ammo. A single-magazine weapon returns one ammo item, and
	/// only when fully loaded. The stripped item goes back to the output slot, and its parts, then
	/// its attachments, fill grid slots from index 0.
	/// </summary>
	protected bool breakDownPartBasedItem(Recipe baseItemRecipe)
	{
		if (baseItemRecipe == null || !ItemClass.list[baseItemRecipe.itemValueType].HasParts)
		{
			return false;
		}
		ItemValue itemValue = this.uiInvGridCraftedItem.GetItemStack()[0].itemValue.Clone();
		this.uiInvGridCraftedItem.ClearItemStack();
		int meta = itemValue.Meta;
		itemValue.Meta = 0;
		// Expects the item's first action to be an attack action with magazine item names, indexed
		// by the selected ammo type.
		ItemValue ammoItem = ItemClass.GetItem((ItemClass.list[itemValue.type].Actions[0] as ItemActionAttack).MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false).Clone();
		ItemStack ammoStack = new ItemStack(ammoItem, meta);
		ItemActionRanged itemActionRanged = ItemClass.list[itemValue.type].Actions[0] as ItemActionRanged;
		if (itemActionRanged.IsSingleMagazineUsage() && meta == itemActionRanged.BulletsPerMagazine)
		{
			this.putItemStackInBagOrQuickAccess(new ItemStack(ammoItem, 1));
		}
		else if (!itemActionRanged.IsSingleMagazineUsage())
		{
			this.putItemStackInBagOrQuickAccess(ammoStack);
		}
		this.uiInvGridCraftedItem.SetContent(new ItemStack[]
		{
			new ItemStack(itemValue, 1)
		});
		this.uiInvGridCraftedItem.UpdateContent();
		int slot = 0;
		for (int i = 0; i < itemValue.Parts.Length; i++)
		{
			if (itemValue.Parts[i] != null)
			{
				this.items[slot] = new ItemStack(itemValue.Parts[i].Clone(), 1);
				slot++;
			}
		}
		for (int j = 0; j < itemValue.Attachments.Length; j++)
		{
			if (itemValue.Attachments[j] != null)
			{
				this.items[slot] = new ItemStack(itemValue.Attachments[j].Clone(), 1);
				slot++;
			}
		}
		this.SetContent(this.items);
		return true;
	}

	/// <summary>
	/// Finds the first worn item that has repair tools, and requires a grid item whose class name
	/// matches one of those tools. Tools are consumed one at a time while wear exceeds the amount
	/// repaired so far. Then UseTimes is lowered by that amount, clamped to 0..MaxUseTimes, on the
	/// item or on each worn part.
	/// </summary>
	protected bool repairItemUsingTool()
	{
		this.repairedItem = ItemValue.None.Clone();
		bool hasWornItem = false;
		bool hasRepairTool = false;
		int amountRepaired = 0;
		for (int i = 0; i < this.items.Length; i++)
		{
			ItemStack itemStack = this.items[i];
			if (!itemStack.IsEmpty() && ItemClass.GetForId(itemStack.itemValue.type).RepairTools != null && ItemClass.GetForId(itemStack.itemValue.type).RepairTools.Length > 0 && itemStack.itemValue.UseTimes != 0)
			{
				this.repairedItem = itemStack.itemValue.Clone();
				hasWornItem = true;
				break;
			}
		}
		if (!hasWornItem)
		{
			return false;
		}
		int j = 0;
		while (j < ItemClass.GetForId(this.repairedItem.type).RepairTools.Length)
		{
			for (int k = 0; k < this.items.Length; k++)
			{
				ItemStack itemStack = this.items[k].Clone();
				if (!itemStack.IsEmpty() && ItemClass.GetForId(this.repairedItem.type).RepairTools[j].Equals(ItemClass.GetForId(itemStack.itemValue.type).Name))
				{
					hasRepairTool = true;
					break;
				}
			}
			j++;
		}
		if (!hasRepairTool)
		{
			this.repairedItem = ItemValue.None.Clone();
			return false;
		}
		this.currentRecipeToCraft = this.createRepairRecipeStub();
		// For part-based items the wear target is the most worn part's UseTimes, not the item's
		// own.
		int wear = (int)this.repairedItem.UseTimes;
		int mostWornPartWear = 0;
		if (ItemClass.list[this.repairedItem.type].HasParts)
		{
			for (int l = 0; l < this.repairedItem.Parts.Length; l++)
			{
				if (this.repairedItem.Parts[l] != null && mostWornPartWear < this.repairedItem.Parts[l].UseTimes)
				{
					mostWornPartWear = (int)this.repairedItem.Parts[l].UseTimes;
				}
			}
			wear = mostWornPartWear;
		}
		for (int m = 0; m < this.items.Length; m++)
		{
			if (!this.items[m].IsEmpty())
			{
				ItemStack itemStack = this.items[m];
				// Only one item of the repaired kind is an ingredient; another stays out of the repair.
				if (itemStack.itemValue.type == this.repairedItem.type && !this.currentRecipeToCraft.ingredients.Exists(s => s.itemValue.type == this.repairedItem.type))
				{
					this.currentRecipeToCraft.AddIngredient(this.items[m].itemValue.Clone(), this.items[m].count);
				}
				else if (ItemClass.GetForId(itemStack.itemValue.type).RepairAmount != null && ItemClass.GetForId(itemStack.itemValue.type).RepairAmount.Value > 0)
				{
					for (int n = 0; n < ItemClass.GetForId(this.repairedItem.type).RepairTools.Length; n++)
					{
						if (ItemClass.GetItem(ItemClass.GetForId(this.repairedItem.type).RepairTools[n].Value, false).type == itemStack.itemValue.type)
						{
							int toolsUsed = 0;
							for (int unit = 0; unit < itemStack.count; unit++)
							{
								// With wear 250, a RepairAmount of 100 and 5 tools, 3 tools are
								// used (0, 100, 200 are each below 250), and 3 RepairTime values
								// are added to the crafting time.
								if (wear > amountRepaired)
								{
									amountRepaired += ItemClass.GetForId(itemStack.itemValue.type).RepairAmount.Value;
									this.currentRecipeToCraft.craftingTime += ItemClass.GetForId(itemStack.itemValue.type).RepairTime.Value;
									toolsUsed++;
								}
							}
							this.currentRecipeToCraft.AddIngredient(this.items[m].itemValue.Clone(), toolsUsed);
						}
					}
				}
			}
		}
		if (!this.repairedItem.Equals(ItemValue.None))
		{
			this.currentRecipeToCraft.itemValueType = this.repairedItem.type;
			this.currentRecipeToCraft.craftExpGain = 1;
			if (ItemClass.list[this.repairedItem.type].HasParts)
			{
				for (int partIndex = 0; partIndex < this.repairedItem.Parts.Length; partIndex++)
				{
					if (this.repairedItem.Parts[partIndex] != null && this.repairedItem.Parts[partIndex].UseTimes > 0f)
					{
						this.repairedItem.Parts[partIndex].UseTimes = Mathf.Clamp(this.repairedItem.Parts[partIndex].UseTimes - amountRepaired, 0f, this.repairedItem.Parts[partIndex].MaxUseTimes);
					}
				}
			}
			else
			{
				this.repairedItem.UseTimes = Mathf.Clamp(this.repairedItem.UseTimes - amountRepaired, 0f, this.repairedItem.MaxUseTimes);
			}
			return true;
		}
		this.repairedItem = ItemValue.None.Clone();
		this.currentRecipeToCraft = null;
		return false;
	}

	/// <summary>
	/// Dropping onto the grid is blocked while it shows a scrap preview, since any change there
	/// cancels the preview.
	/// </summary>
	public override bool IsDropEnabled()
	{
		return base.IsDropEnabled() && (this.uiInvGridCraftedItem == null || this.breakDownType != NGuiInvGridCrafting.BreakdownType.Recipe);
	}

	/// <summary>
	/// Spawns a copy of the stack at the player's position, then clears the passed stack so the
	/// caller sees it as empty.
	/// </summary>
	protected void dropItemStackOnGround(ItemStack _itemStack)
	{
		this.gameManager.ItemDropServer(_itemStack.Clone(), this.player.GetPosition(), new Vector3(0.5f, 0f, 0.5f), this.player.belongsPlayerId, 60f);
		Audio.Manager.BroadcastPlay("basket");
		_itemStack.Clear();
	}

	public void NGuiButtonOnClick(Transform _t)
	{
		// Accepts the craft button only after the debounce time has passed.
		if (_t.Equals(this.btnCraft) && Time.realtimeSinceStartup > this.lastSpacebarTime)
		{
			this.StartCrafting();
			this.lastSpacebarTime = Time.realtimeSinceStartup + 0.1f;
		}
	}

	public bool IsCrafting()
	{
		return this.isCrafting;
	}

	/// <summary>
	/// Checks room before starting. An instant craft simulates placing the whole output into bag
	/// slots, then the first 7 belt slots. Matching stacks take up to their free room, and empty
	/// slots take a full stack. A timed craft needs room for one unit's output. Then it outlines
	/// the recipe, clears foreign items and starts the clock.
	/// </summary>
	public void StartCrafting()
	{
		if (this.currentRecipeToCraft != null && !this.isCrafting)
		{
			if (this.GetModifiedRecipeTime() == 0f)
			{
				int leftToPlace = this.totalLeftToCraft * this.currentRecipeToCraft.count;
				int stackSize = ItemClass.GetForId(this.currentRecipeToCraft.itemValueType).Stacknumber.Value;
				ItemStack[] slots = this.player.bag.GetSlots();
				for (int i = 0; i < slots.Length; i++)
				{
					if (slots[i] != null && !slots[i].IsEmpty() && slots[i].CanStackWith(new ItemStack(new ItemValue(this.currentRecipeToCraft.itemValueType, false), 1)))
					{
						int room = stackSize - slots[i].count;
						// With 30 to place and a stack size of 10, a bag stack of 7 absorbs 3,
						// leaving 27; an empty slot then absorbs 10, leaving 17.
						leftToPlace -= ((leftToPlace >= room) ? room : leftToPlace);
					}
					else if (slots[i] == null || slots[i].IsEmpty())
					{
						leftToPlace -= ((leftToPlace <= stackSize) ? leftToPlace : stackSize);
					}
					if (leftToPlace == 0)
					{
						break;
					}
				}
				if (leftToPlace > 0)
				{
					for (int j = 0; j < 7; j++)
					{
						ItemStack item = this.player.inventory.GetItem(j);
						if (item != null && !item.IsEmpty() && item.CanStackWith(new ItemStack(new ItemValue(this.currentRecipeToCraft.itemValueType, false), 1)))
						{
							int room = stackSize - item.count;
							leftToPlace -= ((leftToPlace >= room) ? room : leftToPlace);
						}
						else if (item == null || item.IsEmpty())
						{
							leftToPlace -= ((leftToPlace <= stackSize) ? leftToPlace : stackSize);
						}
						if (leftToPlace == 0)
						{
							break;
						}
					}
				}
				if (leftToPlace > 0)
				{
					GameManager.ShowTooltip(this.player, string.Format(Localization.Get("xuiCraftFailAlreadyInInventory", string.Empty), ItemClass.GetForId(this.currentRecipeToCraft.itemValueType).Name));
					this.isCrafting = false;
					return;
				}
			}
			else if (!this.canPlaceItemStackInBagOrQuickAccess(new ItemStack(new ItemValue(this.currentRecipeToCraft.itemValueType, false), this.currentRecipeToCraft.count), true))
			{
				this.isCrafting = false;
				return;
			}
			this.OutlineRecipe(this.currentRecipeToCraft);
			this.ClearBadItems();
			if (!this.isCrafting)
			{
				Audio.Manager.BroadcastPlay("ui_craft_confirm");
			}
			this.isCrafting = true;
			// Starts the tick baseline at now so time before the start is not counted.
			this.deltaWorldTick = GameTimer.Instance.ticks;
		}
	}

	/// <summary>
	/// Clears the grid and the selection, and returns any output to the bag or belt.
	/// </summary>
	public void ClearCraftingGridRecipe()
	{
		this.ClearItemStack();
		this.SetSelectedRecipe(null, false);
		this.updateGridBackgroundForRecipe(false);
		if (!this.uiInvGridCraftedItem.IsItemStackEmpty())
		{
			this.putOutputInBagOrQuickAccess();
		}
	}

	protected Recipe createRepairRecipeStub()
	{
		return this.createRecipeStub(1, false, string.Empty, 0, false);
	}

	/// <summary>
	/// Builds a bare recipe with the given values and no ingredients; callers add ingredients and
	/// set the output type and time.
	/// </summary>
	protected Recipe createRecipeStub(int _count, bool _forgeCategory, string _craftingArea, int _craftingToolType, bool _scrappable)
	{
		return new Recipe
		{
			scrapable = _scrappable,
			count = _count,
			wildcardForgeCategory = _forgeCategory,
			craftingArea = _craftingArea,
			craftingToolType = _craftingToolType
		};
	}

	public void OnInvGridItemRemoved(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack)
	{
		this.OnOutputItemRemoved(_invGrid, _idx, _itemStack);
	}

	public void OnInvGridItemAdded(NGuiInvGrid _invGrid, int _idx, ItemStack _itemStack)
	{
		this.OnOutputItemAdded(_invGrid, _idx, _itemStack);
	}

	/// <summary>
	/// Stack splitting is allowed only when no breakdown view is active.
	/// </summary>
	public override bool CanSplitStack()
	{
		return this.breakDownType == NGuiInvGridCrafting.BreakdownType.None;
	}

	public NGuiInvGridCrafting.BreakdownType ItemBreakDownType
	{
		get
		{
			return this.breakDownType;
		}
	}

	/// <summary>
	/// items is the grid's own array. savedWorldTick records the current ticks so a restore can
	/// keep the gap between the last measurement and the save.
	/// </summary>
	public CraftingData GetCraftingData()
	{
		return new CraftingData
		{
			items = this.items,
			outputItems = this.uiInvGridCraftedItem.GetItemStack(),
			currentRecipeToCraft = this.currentRecipeToCraft,
			currentRecipeTimer = this.currentRecipeTimer,
			totalLeftToCraft = this.totalLeftToCraft,
			lastWorldTick = this.deltaWorldTick,
			savedWorldTick = GameTimer.Instance.ticks,
			isCrafting = this.isCrafting,
			lastRecipeToCraft = this.lastRecipeToCraft,
			repairedItem = this.repairedItem,
			breakDownType = this.breakDownType,
			isItemPlacedByUser = this.uiInvGridCraftedItem.IsItemPlacedByUser()
		};
	}

	/// <summary>
	/// The baseline becomes now minus the unmeasured gap at save time. For example, if the save was
	/// at tick 1000 with a baseline of 990 and the restore happens at 5000, the baseline becomes
	/// 4990. The next Update then counts only 10 ticks. Neither grid's widgets are refreshed here.
	/// </summary>
	public void SetCraftingData(CraftingData _cd)
	{
		this.items = _cd.items;
		this.uiInvGridCraftedItem.SetContentNoUiUpdate(_cd.outputItems);
		this.currentRecipeToCraft = _cd.currentRecipeToCraft;
		this.currentRecipeTimer = _cd.currentRecipeTimer;
		this.totalLeftToCraft = _cd.totalLeftToCraft;
		this.deltaWorldTick = GameTimer.Instance.ticks - (_cd.savedWorldTick - _cd.lastWorldTick);
		this.isCrafting = _cd.isCrafting;
		this.lastRecipeToCraft = _cd.lastRecipeToCraft;
		this.repairedItem = _cd.repairedItem;
		this.breakDownType = _cd.breakDownType;
		this.uiInvGridCraftedItem.SetIsItemPlacedByUser(_cd.isItemPlacedByUser);
	}
}
