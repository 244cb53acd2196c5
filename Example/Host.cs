// The engine's part, which scenes and prefabs hold in the game: it creates the game objects, sets
// their public fields, delivers drops, pick-ups, clicks and typed text, and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Seconds passed to the engine on each frame. The wait command divides by it, so "wait 1.5" runs
/// 15 frames.
/// </summary>
public class Host
{
	public const float FrameTime = 0.1f;

	public GameManager gameManager;

	public XUi xui;

	public NGuiInvGridCrafting crafting;

	public NGuiInvGridCrafted output;

	public NGuiInvGrid bag;

	public NGuiInvGrid belt;

	public NGuiListCraftableItems recipeList;

	public NGuiButtonOnClickHandler craftButton;

	/// <summary>
	/// Top-level objects made through root(). Stop deactivates only these; objects made by child()
	/// go inactive with the panel they hang under.
	/// </summary>
	private readonly List<GameObject> roots = new List<GameObject>();

	private GameObject panel;

	/// <summary>
	/// Set by the save command and handed back by restore. Until the first save it is null.
	/// </summary>
	private CraftingData savedCraftingData;

	/// <summary>
	/// Starts the game: the game manager (which loads Data/Config), a world with its player, the
	/// XUi windows with the HUD tracker open, and the crafting panel built as its prefab holds it.
	/// </summary>
	public Host(int _craftTimer)
	{
		// The game manager comes first. Adding it runs its Awake, which loads the config data once
		// per process before the world and windows are built.
		this.gameManager = this.root("GameManager").AddComponent<GameManager>();
		this.gameManager.StartWorld(_craftTimer);
		this.xui = this.root("XUi").AddComponent<XUi>();
		this.xui.playerUI.windowManager.Open("questTracker", false, false, true);
		this.panel = this.root("CraftingPanel");
		// The panel stays inactive while components are added under it. Their Awake therefore
		// waits until the panel is activated below, after their public fields are set and
		// Initialize has run.
		this.panel.SetActive(false);
		this.child("Grid").gameObject.AddComponent<UIGrid>();
		this.output = this.child("CraftedGrid").gameObject.AddComponent<NGuiInvGridCrafted>();
		this.output.col = 1;
		this.output.row = 1;
		this.bag = this.child("Bag").gameObject.AddComponent<NGuiInvGrid>();
		// Four by two gives eight slots, as many as the player's Bag. The belt's eight by one
		// matches the eight-slot belt Inventory.
		this.bag.col = 4;
		this.bag.row = 2;
		this.belt = this.child("Belt").gameObject.AddComponent<NGuiInvGrid>();
		this.belt.col = 8;
		this.belt.row = 1;
		this.recipeList = this.child("RecipeList").gameObject.AddComponent<NGuiListCraftableItems>();
		// The recipe list is pointed at the transforms of the bag and belt grids.
		this.recipeList.InvGridBag = this.bag.transform;
		this.recipeList.InvGridQuickAccess = this.belt.transform;
		this.craftButton = this.child("btnCraft").gameObject.AddComponent<NGuiButtonOnClickHandler>();
		// The crafting grid sits on the panel itself, so the name "grid" in drop, take and print
		// addresses this 3 by 3 grid.
		this.crafting = this.panel.AddComponent<NGuiInvGridCrafting>();
		this.crafting.col = 3;
		this.crafting.row = 3;
		this.crafting.CraftedGrid = this.output.transform;
		this.crafting.RecipeList = this.recipeList.transform;
		this.crafting.btnCraft = this.craftButton.transform;
		// Each widget<T> call makes a child under the panel that carries a T component and returns
		// its transform. print later reads the components back from these transforms.
		this.crafting.sprPreview = this.widget<UISprite>("sprPreview");
		this.crafting.sprPreviewFilled = this.widget<UISprite>("sprPreviewFilled");
		this.crafting.sprPreviewPercentage = this.widget<UISprite>("sprPreviewPercentage");
		this.crafting.lblTimeValue = this.widget<UILabel>("lblTimeValue");
		this.crafting.lblCountValue = this.widget<UILabel>("lblCountValue");
		this.crafting.lblOutput = this.widget<UILabel>("lblOutput");
		this.crafting.Initialize();
		this.panel.SetActive(true);
		// The first input line then meets a panel that has already had one frame since activation.
		this.Frames(1);
	}

	/// <summary>
	/// Read through XUi's player UI on each use rather than kept.
	/// </summary>
	public EntityPlayerLocal player
	{
		get { return this.xui.playerUI.entityPlayer; }
	}

	private GameObject root(string _name)
	{
		GameObject gameObject = new GameObject(_name);
		this.roots.Add(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Parents the object under the panel, so this works only once the panel exists, and the object
	/// is active only while the panel is.
	/// </summary>
	private Transform child(string _name)
	{
		Transform transform = new GameObject(_name).transform;
		transform.parent = this.panel.transform;
		return transform;
	}

	private Transform widget<T>(string _name) where T : UIWidget, new()
	{
		Transform transform = this.child(_name);
		transform.gameObject.AddComponent<T>();
		return transform;
	}

	/// <summary>
	/// Ends this game: its objects go inactive, so they get no frames and are not found.
	/// </summary>
	public void Stop()
	{
		// Children of the panel go inactive with it, because the panel is one of the roots.
		foreach (GameObject gameObject in this.roots)
		{
			gameObject.SetActive(false);
		}
	}

	public void Frames(int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			Engine.Frame(Host.FrameTime);
		}
	}

	/// <summary>
	/// One input event, then a frame. A bad line says so.
	/// </summary>
	public void Run(string _line)
	{
		// Runs of spaces count as one separator. A blank line, or a line whose first word starts
		// with #, returns here without running a frame.
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		// Any exception from a command is printed, and the line's frame still runs. This covers a
		// parse failure, an unknown grid name and an unknown command word.
		try
		{
			this.command(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("Bad line: " + _line + " (" + e.Message + ")");
		}
		this.Frames(1);
	}

	private void command(string[] _words)
	{
		switch (_words[0])
		{
		case "drop":
			// The form is drop <grid> <slot> <item> [count] [wear=N] [rounds=N]. For example,
			// "drop bag 2 wood 5" parses ["wood", "5"] into five wood and offers it to slot 2 of
			// the bag grid.
			ItemStack stack = Host.parseStack(_words.Skip(3).ToArray());
			Console.WriteLine(this.grids[_words[1]].OnDrop(int.Parse(_words[2]), stack) ? "Dropped" : "Drop refused");
			break;
		case "take":
			// The form is take <grid> <slot> [count]. Without a count, int.MaxValue is asked for.
			ItemStack taken = this.grids[_words[1]].OnPickup(int.Parse(_words[2]), (_words.Length > 3) ? int.Parse(_words[3]) : int.MaxValue);
			Console.WriteLine("Took " + Host.describe(taken) + " into the bag");
			// Inventory.AddItem takes what fits off taken.count, so only the rest is dropped at
			// the player's position, offset half a unit on x and z, with a lifetime of 60. The
			// message above has already printed the full count.
			if (!taken.IsEmpty() && !Inventory.AddItem(this.bag.GetItemStack(), taken))
			{
				this.gameManager.ItemDropServer(taken, this.player.GetPosition(), new Vector3(0.5f, 0f, 0.5f), this.player.belongsPlayerId, 60f);
			}
			break;
		case "click":
			this.craftButton.OnClick();
			break;
		case "wait":
			// Seconds are turned into frames, rounded to the nearest whole frame, so "wait 2" runs
			// 20.
			this.Frames((int)Math.Round(float.Parse(_words[1]) / Host.FrameTime));
			break;
		case "hide":
		case "show":
			this.panel.SetActive(_words[0] == "show");
			break;
		case "open":
			this.xui.playerUI.windowManager.Open(_words[1], false, false, true);
			break;
		case "close":
			this.xui.playerUI.windowManager.Close(_words[1]);
			break;
		case "type":
			// Looks in each open window group for a child with that id and takes the first one
			// found. Finding none, or finding a child that is not a text input, throws. The text
			// is the remaining words joined by single spaces.
			XUiC_TextInput input = (XUiC_TextInput)this.openGroups().Select(g => g.GetChildById(_words[1])).First(c => c != null);
			input.OnInputChanged(string.Join(" ", _words.Skip(2)));
			break;
		case "quest":
			this.player.QuestJournal.AddQuest(new Quest(_words[1]));
			break;
		case "track":
			// An ID that no quest in the journal has leaves nothing tracked, because Find gives
			// null.
			this.xui.QuestTracker.TrackedQuest = this.player.QuestJournal.quests.Find(q => q.ID == _words[1]);
			break;
		case "select":
			// The quests group's quest entry is given the quest with that ID. The entry is then
			// handed to the group's window controller.
			XUiC_QuestEntry entry = this.xui.FindWindowGroupByName("quests").GetChildByType<XUiC_QuestEntry>();
			entry.Quest = this.player.QuestJournal.quests.Find(q => q.ID == _words[1]);
			this.xui.FindWindowGroupByName("quests").GetChildByType<XUiC_QuestWindowGroup>().SetQuest(entry);
			break;
		case "health":
			this.player.Health = int.Parse(_words[1]);
			break;
		case "splitscreen":
			LocalPlayerManager.isSplitScreen = bool.Parse(_words[1]);
			break;
		case "recipe":
			// First throws when no recipe has that name. The crafted-item display is refreshed
			// right after the recipe is selected.
			this.crafting.SetSelectedRecipe(CraftingManager.recipes.First(r => r.GetName() == _words[1]), true);
			this.crafting.UpdateCraftedItem(NGuiInvGridCrafting.UpdateCraftedItemReason.None);
			break;
		case "outline":
			this.crafting.OutlineRecipe(CraftingManager.recipes.First(r => r.GetName() == _words[1]));
			break;
		case "clear":
			this.crafting.ClearCraftingGridRecipe();
			break;
		case "putback":
			this.crafting.putItemsBackInBagAndQuickAccess();
			break;
		case "has":
			Console.WriteLine("Has " + _words[1] + ": " + this.crafting.PlayerHasIngredient(ItemClass.GetItem(_words[1], false).type));
			break;
		case "newworld":
			// Keeps the current craft timer setting, which StartWorld stores again before it makes
			// the new world.
			this.gameManager.StartWorld(GameStats.GetInt(EnumGameStats.CraftTimer));
			break;
		case "save":
			this.savedCraftingData = this.crafting.GetCraftingData();
			break;
		case "restore":
			this.crafting.SetCraftingData(this.savedCraftingData);
			break;
		case "print":
			this.print();
			break;
		default:
			// An unknown command word reaches Run's catch as a FormatException.
			throw new FormatException();
		}
	}

	/// <summary>
	/// Built afresh on each access. Its keys are the grid names that drop, take and print accept.
	/// </summary>
	private Dictionary<string, NGuiInvGrid> grids
	{
		get
		{
			return new Dictionary<string, NGuiInvGrid>
			{
				{ "grid", this.crafting },
				{ "output", this.output },
				{ "bag", this.bag },
				{ "belt", this.belt }
			};
		}
	}

	/// <summary>
	/// Returns the groups from the manager's list, in that list's order, that the manager reports
	/// open.
	/// </summary>
	private IEnumerable<XUiWindowGroup> openGroups()
	{
		return this.xui.playerUI.windowManager.windowGroups.Where(g => this.xui.playerUI.windowManager.IsWindowOpen(g.ID));
	}

	/// <summary>
	/// "name [count] [wear=N] [rounds=N]"; a weapon comes with its default parts.
	/// </summary>
	private static ItemStack parseStack(string[] _words)
	{
		// Default parts are created because of the true argument. An unknown name gives type 0,
		// which is refused.
		ItemValue itemValue = ItemClass.GetItem(_words[0], true);
		if (itemValue.IsEmpty())
		{
			throw new FormatException();
		}
		ItemStack stack = new ItemStack(itemValue, 1);
		foreach (string word in _words.Skip(1))
		{
			// A word without = is taken as the count. Any other key makes int.Parse fail on the
			// key; for example, "q=3" throws.
			string[] pair = word.Split('=');
			if (pair[0] == "wear")
			{
				// Setting these on itemValue changes the stack as well, because the stack holds
				// that same object.
				itemValue.UseTimes = float.Parse(pair[1]);
			}
			else if (pair[0] == "rounds")
			{
				itemValue.Meta = int.Parse(pair[1]);
			}
			else
			{
				stack.count = int.Parse(pair[0]);
			}
		}
		return stack;
	}

	public static string describe(ItemStack _stack)
	{
		if (_stack.IsEmpty())
		{
			return "-";
		}
		ItemValue itemValue = _stack.itemValue;
		// For example, "wood x5" comes first. Wear, quality and rounds follow only when above
		// zero, then part and attachment names in brackets, with empty slots left out.
		string text = ItemClass.GetForId(itemValue.type).Name + " x" + _stack.count;
		text += (itemValue.UseTimes > 0f) ? " wear=" + itemValue.UseTimes : string.Empty;
		text += (itemValue.Quality > 0) ? " quality=" + itemValue.Quality : string.Empty;
		text += (itemValue.Meta > 0) ? " rounds=" + itemValue.Meta : string.Empty;
		ItemValue[] parts = itemValue.Parts.Concat(itemValue.Attachments).Where(p => p != null).ToArray();
		text += (parts.Length > 0) ? " [" + string.Join(", ", parts.Select(p => ItemClass.GetForId(p.type).Name)) + "]" : string.Empty;
		return text;
	}

	private void print()
	{
		// The labels and sprites are read back from the transforms the constructor filled.
		UILabel name = this.crafting.lblOutput.GetComponent<UILabel>();
		UILabel count = this.crafting.lblCountValue.GetComponent<UILabel>();
		UILabel time = this.crafting.lblTimeValue.GetComponent<UILabel>();
		UISprite preview = this.crafting.sprPreview.GetComponent<UISprite>();
		// The preview's sprite name shows only while its object is active, and "-" otherwise.
		// Progress is the percentage sprite's fill amount, to two decimals.
		Console.WriteLine(string.Format("Crafting panel{0}: output \"{1}\" count {2} time {3} preview {4} progress {5:0.00}", this.panel.activeSelf ? string.Empty : " (hidden)", name.text, count.text, time.text, preview.gameObject.activeSelf ? preview.spriteName : "-", this.crafting.sprPreviewPercentage.GetComponent<UISprite>().fillAmount));
		foreach (KeyValuePair<string, NGuiInvGrid> grid in this.grids)
		{
			Console.WriteLine("  " + grid.Key + ": " + string.Join(" | ", grid.Value.GetItemStack().Select(Host.describe)));
		}
		Console.WriteLine("  craftable: " + string.Join(", ", this.recipeList.craftableRecipes.Select(r => r.GetName())));
		// Lists items dropped into the world, such as the overflow from take.
		Console.WriteLine("  ground: " + string.Join(", ", this.gameManager.World.droppedItems.Select(d => Host.describe(d.Value))));
		Console.WriteLine(string.Format("  player: level {0}, health {1}", this.player.GetLevel(), this.player.Health));
		foreach (XUiWindowGroup group in this.openGroups())
		{
			Console.WriteLine("Window " + group.ID + ":");
			this.printController(group);
		}
		XUiC_GamepadCalloutWindow callouts = this.xui.calloutWindow;
		foreach (XUiC_GamepadCalloutWindow.CalloutType type in callouts.enabledTypes)
		{
			// Only callout types that are enabled are printed.
			Console.WriteLine("Hints " + type + ": " + string.Join(", ", callouts.callouts[type]));
		}
	}

	/// <summary>
	/// Walks the controller tree depth first. A plain XUiController that is visible and has no
	/// bindings prints no line, but its children are still visited.
	/// </summary>
	private void printController(XUiController _controller)
	{
		string shown = _controller.ViewComponent.IsVisible ? string.Empty : " (hidden)";
		string text = (_controller is XUiC_TextInput) ? " text \"" + ((XUiC_TextInput)_controller).Text + "\"" : string.Empty;
		string bindings = string.Join(", ", _controller.Bindings.Select(b => b.FieldName + "=" + b.Value));
		string selected = (_controller is XUiC_WindowSelector) ? " selected " + ((XUiC_WindowSelector)_controller).Selected : string.Empty;
		string quest = (_controller is XUiC_QuestEntryWindow && ((XUiC_QuestEntryWindow)_controller).Quest != null) ? " quest " + ((XUiC_QuestEntryWindow)_controller).Quest.ID : string.Empty;
		Vector3 position = _controller.ViewComponent.uiTransform.localPosition;
		if (_controller.GetType() != typeof(XUiController) || shown.Length + bindings.Length > 0)
		{
			Console.WriteLine(string.Format("  {0} at ({1}, {2}){3}{4}{5}{6}{7}", _controller.ViewComponent.id, position.x, position.y, shown, text, selected, quest, (bindings.Length > 0) ? " {" + bindings + "}" : string.Empty));
		}
		foreach (XUiController child in _controller.Children)
		{
			this.printController(child);
		}
	}
}
