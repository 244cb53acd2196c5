/*
 * Calls core game types directly, without panel commands: recipe removal and lookup, bag filling,
 * skill levelling and the static login state. The stack helper builds a stack from an item name
 * and a count.
 */
using Xunit;

public class GameCoreTests : HostTest
{
	private static ItemStack stack(string _name, int _count)
	{
		return new ItemStack(ItemClass.GetItem(_name, false), _count);
	}

	[Fact]
	public void RecipeIsRemovedAsManyTimesAsTheStacksAllowUpToTheLimit()
	{
		Recipe axe = CraftingManager.recipes.Find(r => r.GetName() == "stoneAxe");
		ItemStack[] stacks = { stack("stone", 3), stack("wood", 5), stack("stone", 4) };
		// A stone axe takes one wood and two stone, as its breakdown elsewhere shows. Seven stone
		// and five wood allow three axes. The limit of 2 works on a clone, leaving the array
		// intact, while -1 removes all three: wood falls from 5 to 2, the first stone stack
		// empties and the third drops from 4 to 1.
		Assert.Equal(2, axe.RemoveRecipeFromItemStack(ItemStack.Clone(stacks), 2));
		Assert.Equal(3, axe.RemoveRecipeFromItemStack(stacks, -1));
		Assert.Equal(2, stacks[1].count);
		Assert.True(stacks[0].IsEmpty() && stacks[2].count == 1);
	}

	[Fact]
	public void NormalRecipesComeBeforeTheForgeRecipeAndOptionalIngredientsAreNotNeeded()
	{
		int index;
		// Barrel and grip alone match the pistol, so the scope is not required.
		Recipe recipe = CraftingManager.GetCraftableRecipe(new CraftingGrid(new[] { stack("pistolBarrel", 1), stack("pistolGrip", 1) }, 3, 3), out index);
		Assert.Equal("pistol", recipe.GetName());
		Assert.Null(CraftingManager.GetCraftableRecipe(new CraftingGrid(new[] { stack("wood", 1), ItemStack.Empty.Clone() }, 3, 3), out index));
		Assert.Equal(-1, index);
		// A lone iron frame matches the forge recipe.
		Assert.True(CraftingManager.GetCraftableRecipe(new CraftingGrid(new[] { stack("ironFrame", 1) }, 3, 3), out index).wildcardForgeCategory);
	}

	[Fact]
	public void BagTopsUpStacksThenFillsEmptySlotsAndSaysWhatDidNotFit()
	{
		// Two slots of wood hold 100 each, so 30 leaves room for 170. Adding 190 tops slot 0 up by
		// 70, fills slot 1 with 100, and leaves 20 in the passed stack, returning false.
		Bag bag = new Bag(2);
		Assert.True(bag.AddItem(stack("wood", 30)));
		ItemStack more = stack("wood", 190);
		Assert.True(bag.CanTakeItem(stack("wood", 170)));
		Assert.False(bag.AddItem(more));
		Assert.Equal(20, more.count);
		Assert.Equal(100, bag.GetItem(0).count);
		Assert.Equal(100, bag.GetItem(1).count);
		Assert.False(bag.CanTakeItem(stack("stone", 1)));
	}

	[Fact]
	public void SkillLevelsUpWithExperience()
	{
		Skill skill = new Skill("toolCrafting");
		// 350 experience reaches level 3, with 50 of that level's 300 done.
		skill.AddExperience(350, true, -1, true);
		Assert.Equal(3, skill.Level);
		Assert.Equal(50f / 300f, skill.PercentThisLevel, 3);
		// The extra 1000 stops at level 4, the value passed as the third argument.
		skill.AddExperience(1000, true, 4, true);
		Assert.Equal(4, skill.Level);
	}

	[Fact]
	public void LoginStateKeepsTheResultAndDetectsErrors()
	{
		// A result starting with ERROR counts as an error, WELCOME does not count as logged in,
		// null clears both flags, and LoginReset leaves an empty string.
		GameAuthData.SetLoginResult("ERROR: refused", "token");
		Assert.True(GameAuthData.IsLoginError());
		Assert.False(GameAuthData.IsLoggedIn());
		Assert.Equal("ERROR: refused", GameAuthData.GetLoginResult());
		GameAuthData.SetLoginResult("WELCOME", "token");
		Assert.False(GameAuthData.IsLoggedIn());
		GameAuthData.SetLoginResult(null, null);
		Assert.False(GameAuthData.IsLoggedIn() || GameAuthData.IsLoginError());
		GameAuthData.LoginReset();
		Assert.Equal(string.Empty, GameAuthData.GetLoginResult());
	}
}
