/*
 * Drives the crafting panel through text commands sent to a Host, and checks its labels, its grid,
 * the bag, the belt, the dropped items and the printed console output. Each test starts from the
 * Host that HostTest builds with craft timer 1, and calls Start to rebuild it with another timer.
 * Commands run in order, so an assertion after a wait sees the state once that much game time has
 * passed. The tests cover timed and instant crafting, overflow of products, repair, forge
 * scrapping, weapon breakdown, quality and skill gain, the public panel calls, a world change, and
 * progress kept across hiding and saving.
 */
using System.Linq;
using Xunit;

public class CraftingPanelTests : HostTest
{
	[Fact]
	public void TimedCraftShowsTheRecipeThenPutsTheProductsInTheBag()
	{
		this.Run("drop grid 0 wood 4");
		Assert.Equal("Wooden Plank", this.Label(this.host.crafting.lblOutput));
		Assert.Equal("8", this.Label(this.host.crafting.lblCountValue));
		// Halfway through the 18 s, after 9 s, half the wood (two) has become four planks and two
		// wood remain in the grid.
		Assert.Equal("0:18", this.Label(this.host.crafting.lblTimeValue));
		this.Run("click", "wait 9");
		Assert.Equal("plank x4", Items(this.host.bag));
		Assert.Equal("wood x2", Items(this.host.crafting));
		// 9 + 9.2 gives the last unit a 0.2 s margin past the 18 s total.
		this.Run("wait 9.2");
		Assert.Equal("plank x8", Items(this.host.bag));
		Assert.Equal(string.Empty, Items(this.host.crafting));
		// The sound line appears in output because HostTest redirects the console into it.
		Assert.Contains("Sound: UIPopup", this.output.ToString());
		// A count change recounts the units: three wood make one, and one wood is left.
		this.Run("drop grid 0 wood 6", "take grid 0 3");
		Assert.Equal("4", this.Label(this.host.crafting.lblCountValue));
		this.Run("click", "wait 18.2");
		Assert.Equal("wood x1", Items(this.host.crafting));
	}

	[Fact]
	public void HalfTimeHalvesTheRecipeTime()
	{
		// Two wood take 9 s at timer 1, half of the 18 s above. Halved, that is 4.5 s, which the
		// label shows as 0:04; the 4.6 s wait covers it.
		this.Start(2);
		this.Run("drop grid 0 wood 2");
		Assert.Equal("0:04", this.Label(this.host.crafting.lblTimeValue));
		this.Run("click", "wait 4.6");
		Assert.Equal("plank x4", Items(this.host.bag));
	}

	[Fact]
	public void InstantCraftMakesEveryUnitAtOnceAndIsRefusedWithoutRoom()
	{
		// Timer 0 makes the craft instant: twenty wood become forty planks on the click, with no
		// wait.
		this.Start(0);
		this.Run("drop grid 0 wood 20", "click");
		Assert.Equal("plank x40", Items(this.host.bag));
		for (int i = 1; i < 8; i++)
		{
			this.Run("drop bag " + i + " stoneAxe", "drop belt " + i + " stoneAxe");
		}
		// Six more wood make 12 planks, and 40 + 12 exceeds the 50 that one plank slot holds in
		// the next test. Every other bag and belt slot holds an axe, so the craft is refused and
		// the wood stays in the grid.
		this.Run("drop belt 0 stoneAxe", "drop grid 0 wood 6", "click");
		Assert.Equal("wood x6", Items(this.host.crafting));
		Assert.Contains("Tooltip: No room in your bag or belt for plank", this.output.ToString());
	}

	[Fact]
	public void OutputGoesToTheBagThenTheBeltThenTheGround()
	{
		// This fills slots 0 to 6 of the bag and the belt, leaving slot 7 of each free.
		for (int i = 0; i < 7; i++)
		{
			this.Run("drop bag " + i + " stoneAxe", "drop belt " + i + " stoneAxe");
		}
		// Hundred wood make 200 planks over 450 s (4.5 s per wood), and the 460 s wait runs while
		// the panel is hidden. Of the 200, 50 fill the bag's slot 7, 50 fill the belt's slot 7,
		// and the other 100 are dropped in the world.
		this.Run("drop grid 0 wood 100", "click", "hide", "wait 460", "show", "wait 0.2");
		Assert.Equal(50, this.host.bag.GetItemStack()[7].count);
		Assert.Equal(50, this.host.belt.GetItemStack()[7].count);
		Assert.Equal(100, this.host.gameManager.World.droppedItems.Sum(d => d.Value.count));
		// What is picked up with the bag full lands on the ground too.
		this.Run("take belt 0");
		Assert.Equal("stoneAxe x1", Host.describe(this.host.gameManager.World.droppedItems.Last().Value));
	}

	[Fact]
	public void RepairUsesTheKitsThatTheWearNeeds()
	{
		// 250 wear takes three kits (five become two) and 6 s. The 100 wear below takes one kit
		// and 2 s, which fits one kit per 100 wear, rounded up, at 2 s per kit.
		this.Run("drop grid 0 stoneAxe wear=250", "drop grid 1 repairKit 5");
		Assert.Equal("0:06", this.Label(this.host.crafting.lblTimeValue));
		this.Run("click", "wait 6.2");
		Assert.Equal("stoneAxe x1", Items(this.host.bag));
		Assert.Equal("repairKit x2", Items(this.host.crafting));
		// With two worn axes one is repaired, and the other stays in the grid.
		this.Run("drop grid 0 stoneAxe wear=100", "drop grid 3 stoneAxe wear=50", "click", "wait 2.2");
		Assert.Equal("repairKit x1 | stoneAxe x1 wear=50", Items(this.host.crafting));
	}

	[Fact]
	public void ForgeRecipeScrapsByWeight()
	{
		// Two pipes and two frames yield 16 scrap iron in 16 s.
		this.Run("drop grid 0 ironPipe 2", "drop grid 1 ironFrame 2");
		Assert.Equal("16", this.Label(this.host.crafting.lblCountValue));
		Assert.Equal("0:16", this.Label(this.host.crafting.lblTimeValue));
		this.Run("click", "wait 16.5");
		Assert.Equal("scrapIron x16", Items(this.host.bag));
		Assert.Equal(string.Empty, Items(this.host.crafting));
		// Half time halves the scrap time once, as for any recipe.
		this.Start(2);
		this.Run("drop grid 0 ironPipe 2", "drop grid 1 ironFrame 2");
		Assert.Equal("0:08", this.Label(this.host.crafting.lblTimeValue));
	}

	[Fact]
	public void ForgeRecipeIsNotOfferedForMixedCategories()
	{
		this.Run("drop grid 0 ironPipe 2", "drop grid 1 stone 2");
		Assert.Null(this.host.crafting.GetCraftableRecipe());
	}

	[Fact]
	public void WeaponBreaksDownIntoItsPartsAndIsCraftedFromThem()
	{
		// A weapon dropped on the output slot lays its parts in the grid, and its ten rounds go to
		// the bag as ammunition.
		this.Run("drop output 0 pistol rounds=10");
		Assert.Equal("pistolBarrel x1 | pistolGrip x1", Items(this.host.crafting));
		Assert.Equal("ammo9mm x10", Items(this.host.bag));
		Assert.Equal(NGuiInvGridCrafting.BreakdownType.Part, this.host.crafting.ItemBreakDownType);
		this.Run("take output 0");
		Assert.Equal(string.Empty, Items(this.host.crafting));
		// The extra barrel in bag slot 2 stays in the bag, so the check uses Contains. The scope
		// ends up listed among the crafted pistol's parts.
		this.Run("drop bag 2 pistolBarrel", "drop grid 0 pistolBarrel", "drop grid 1 pistolGrip", "drop grid 2 scope", "click", "wait 5.2");
		Assert.Contains("pistol x1 [pistolBarrel, pistolGrip, scope]", Items(this.host.bag));
		Assert.Equal(string.Empty, Items(this.host.crafting));
	}

	[Fact]
	public void TakingAPartOutKeepsThePartsAndUsesUpTheWeapon()
	{
		// Slot 5 is empty, so this take changes nothing and the breakdown stays Part.
		this.Run("drop output 0 pistol", "take grid 5");
		Assert.Equal(NGuiInvGridCrafting.BreakdownType.Part, this.host.crafting.ItemBreakDownType);
		// Removing one part uses up the weapon: the output empties, the grip stays, and the
		// breakdown becomes None.
		this.Run("take grid 0");
		Assert.Equal("pistolGrip x1", Items(this.host.crafting));
		Assert.Equal(string.Empty, Items(this.host.output));
		Assert.Equal(NGuiInvGridCrafting.BreakdownType.None, this.host.crafting.ItemBreakDownType);
		// A recipe picked then leaves the part in the grid, and while it is there no weapon is placed.
		this.Run("recipe stoneAxe", "drop output 0 pistol");
		Assert.Equal("pistolGrip x1", Items(this.host.crafting));
		Assert.Equal(string.Empty, Items(this.host.output));
	}

	[Fact]
	public void ScrapPreviewIsCancelledByACountChange()
	{
		this.Run("drop output 0 stoneAxe");
		Assert.Equal("wood x1 | stone x2", Items(this.host.crafting));
		Assert.Equal("Stone Axe", this.Label(this.host.crafting.lblOutput));
		// Drops into the grid are refused while the scrap preview is showing.
		this.Run("drop grid 5 wood");
		Assert.Contains("Drop refused", this.output.ToString());
		this.Run("take grid 1 1");
		Assert.Equal(string.Empty, Items(this.host.output));
		Assert.Equal("wood x1", Items(this.host.crafting));
		Assert.Equal(NGuiInvGridCrafting.BreakdownType.None, this.host.crafting.ItemBreakDownType);
	}

	[Fact]
	public void QualityComesFromTheSkillAndTheFirstCraftUnlocksTheRecipe()
	{
		// Two stone axes come out with quality 1 and then 3. Crafting them lifts the matching
		// skill to level 2 at 10 percent.
		this.Run("drop grid 0 wood 2", "drop grid 1 stone 4", "click", "wait 12.3");
		Assert.Equal(new[] { 1, 3 }, this.host.bag.GetItemStack().Take(2).Select(s => s.itemValue.Quality));
		Assert.Contains("stoneAxe", CraftingManager.AlreadyCraftedList);
		Skill skill = this.host.player.Skills.GetSkill(this.host.bag.GetItemStack()[0].itemValue.type, false);
		Assert.Equal(2, skill.Level);
		Assert.Equal(0.1f, skill.PercentThisLevel, 3);
		// The unlocking craft gives no experience and the second gives 5.
		this.host.player.AddExp(994);
		Assert.Equal(1, this.host.player.GetLevel());
		this.host.player.AddExp(1);
		Assert.Equal(2, this.host.player.GetLevel());
	}

	[Fact]
	public void QualityWithoutASkillComesFromThePlayerLevel()
	{
		this.host.player.AddExp(2000);
		this.Run("drop grid 0 wood 1", "drop grid 1 plank 2", "click", "wait 3.2");
		int quality = this.host.bag.GetItemStack()[0].itemValue.Quality;
		// Only a range is checked for this craft's quality after 2000 experience.
		Assert.InRange(quality, 30, 79);
	}

	[Fact]
	public void PublicCallsSelectOutlineClearAndPutBack()
	{
		Recipe plank = CraftingManager.recipes.First(r => r.GetName() == "plank");
		// Outlining a recipe sets the output label even though no ingredients are in the grid.
		this.host.crafting.OutlineRecipe(plank);
		Assert.Equal("Wooden Plank", this.Label(this.host.crafting.lblOutput));
		this.Run("drop grid 0 wood 4", "recipe plank");
		Assert.Same(plank, this.host.crafting.GetCraftableRecipe());
		this.Run("drop bag 0 stone 3");
		Assert.True(this.host.crafting.PlayerHasIngredient(ItemClass.GetItem("stone", false).type));
		Assert.False(this.host.crafting.PlayerHasIngredient(ItemClass.GetItem("scope", false).type));
		// The grid's four wood go back into the bag beside the three stone.
		this.host.crafting.putItemsBackInBagAndQuickAccess();
		Assert.Equal("stone x3 | wood x4", Items(this.host.bag));
		this.Run("drop grid 0 wood 2", "clear");
		Assert.Equal(string.Empty, Items(this.host.crafting));
		Assert.Null(this.host.crafting.GetCraftableRecipe());
	}

	[Fact]
	public void AWorldChangeDropsTheRecipe()
	{
		// A new world clears the recipe and the label, but the wood stays in the grid until it is
		// taken.
		this.Run("drop grid 0 wood 4", "newworld");
		Assert.Null(this.host.crafting.GetCraftableRecipe());
		Assert.Equal(string.Empty, this.Label(this.host.crafting.lblOutput));
		this.Run("take grid 0");
		Assert.Equal("wood x4", Items(this.host.bag));
		// At zero health the quest tracker is hidden.
		this.Run("health 0");
		Assert.False(this.host.xui.FindWindowGroupByName("questTracker").GetChildByType<XUiC_QuestTrackerWindow>().ViewComponent.IsVisible);
	}

	[Fact]
	public void ProgressSurvivesClosingAndSavingThePanel()
	{
		// The 5 s before hiding, 3 s hidden and 1.2 s after showing add up to 9.2 s, enough for
		// four planks. So time also counts while the panel is hidden.
		this.Run("drop grid 0 wood 4", "click", "wait 5", "hide", "wait 3", "show", "wait 1.2");
		Assert.Equal("plank x4", Items(this.host.bag));
		this.Run("wait 4");
		CraftingData data = this.host.crafting.GetCraftingData();
		// The new Host starts with an empty bag. The 4 + 5.2 s around the restore pass the 18 s
		// total, so the four planks found afterwards come from the two wood left in the saved
		// data.
		this.Start(1);
		this.host.crafting.SetCraftingData(data);
		this.Run("wait 5.2");
		Assert.Equal("plank x4", Items(this.host.bag));
		Assert.Equal(string.Empty, Items(this.host.crafting));
	}
}
