/*
 * Tests XUi controllers built by the Host: quest tracker bindings and visibility, the quest window
 * group and its gamepad callouts, the L-system panel writing RoadCreator's static settings, and
 * table layout. Bindings are read by walking a window group's whole controller tree.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class XUiTests : HostTest
{
	private string binding(string _group, string _field)
	{
		// This returns the first binding with the field name in the depth-first order from all,
		// and it throws if the group has none.
		return this.all(this.host.xui.FindWindowGroupByName(_group)).SelectMany(c => c.Bindings).First(b => b.FieldName == _field).Value;
	}

	private System.Collections.Generic.IEnumerable<XUiController> all(XUiController _controller)
	{
		// Pre-order walk: the controller itself, then each child's subtree in turn.
		return new[] { _controller }.Concat(_controller.Children.SelectMany(this.all));
	}

	[Fact]
	public void QuestTrackerShowsTheTrackedQuest()
	{
		Assert.Equal("True", this.binding("questTracker", "isEmpty"));
		Assert.Equal(string.Empty, this.binding("questTracker", "name"));
		this.Run("quest quest_firstAxe", "track quest_firstAxe");
		Assert.Equal("A First Tool", this.binding("questTracker", "name"));
		Assert.Equal("Craft a stone axe", this.binding("questTracker", "subtitle"));
		Assert.Equal("ui_game_symbol_quest", this.binding("questTracker", "icon"));
		Assert.Equal("81", this.binding("questTracker", "questIconHeight"));
		Assert.Equal("True", this.binding("questTracker", "questIsActive"));
		XUiC_QuestTrackerWindow tracker = this.host.xui.FindWindowGroupByName("questTracker").GetChildByType<XUiC_QuestTrackerWindow>();
		Assert.Same(tracker.CurrentQuest, tracker.GetChildByType<XUiC_QuestTrackerObjectiveList>().Quest);
		// Refreshing the quest level marks the tracker dirty.
		this.host.player.QuestJournal.RefreshQuestLevel();
		Assert.True(tracker.IsDirty);
		this.Run("health 0");
		Assert.Equal("False", this.binding("questTracker", "questIsActive"));
		Assert.False(tracker.ViewComponent.IsVisible);
		// Health back above zero makes the quest active and shows the tracker again.
		this.Run("health 50");
		Assert.Equal("True", this.binding("questTracker", "questIsActive"));
		Assert.True(tracker.ViewComponent.IsVisible);
	}

	[Fact]
	public void QuestTrackerStaysHiddenOnSplitScreen()
	{
		// The flag is set before Start so the new Host sees it. The HostTest constructor resets it
		// for later tests.
		LocalPlayerManager.isSplitScreen = true;
		this.Start(1);
		this.Run("quest quest_scrap", "track quest_scrap");
		Assert.False(this.host.xui.FindWindowGroupByName("questTracker").GetChildByType<XUiC_QuestTrackerWindow>().ViewComponent.IsVisible);
		Assert.Equal(string.Empty, this.binding("questTracker", "name"));
	}

	[Fact]
	public void QuestWindowGroupOpensTheDetailsAndHandsTheQuestToItsWindows()
	{
		GUIWindowManager windows = this.host.xui.playerUI.windowManager;
		this.Run("quest quest_scrap", "open quests", "select quest_scrap");
		Assert.True(windows.IsWindowOpen(XUiC_QuestWindowGroup.QuestTrackerDetailGroup_ID));
		Assert.Equal("ObjectivesWindow", this.host.xui.FindWindowGroupByName("questDetails").GetChildByType<XUiC_WindowSelector>().Selected);
		Assert.Equal(new[] { "FaceButtonSouth: Set Active", "FaceButtonEast: Abandon" }, this.host.xui.calloutWindow.callouts[XUiC_GamepadCalloutWindow.CalloutType.Menu]);
		Assert.Contains(XUiC_GamepadCalloutWindow.CalloutType.Menu, this.host.xui.calloutWindow.enabledTypes);
		XUiController group = this.host.xui.FindWindowGroupByName("quests");
		// Three entry windows are expected, and each is handed the selected quest.
		Assert.All(this.all(group).OfType<XUiC_QuestEntryWindow>(), w => Assert.Equal("quest_scrap", w.Quest.ID));
		Assert.Equal(3, this.all(group).OfType<XUiC_QuestEntryWindow>().Count());
		this.Run("close quests");
		Assert.False(windows.IsWindowOpen(XUiC_QuestWindowGroup.QuestTrackerDetailGroup_ID));
		// Closing the group disables every callout type.
		Assert.Empty(this.host.xui.calloutWindow.enabledTypes);
	}

	[Fact]
	public void LSystemPanelEditsTheRoadCreatorSettings()
	{
		// RoadCreator's statics are set before opening, so the panel shows them (LenMod 10 appears
		// as "10").
		RWG2.MathUtils.RoadCreator.Axiom = "F";
		RWG2.MathUtils.RoadCreator.LenMod = 10;
		RWG2.MathUtils.RoadCreator.Level = 3;
		this.Run("open rwgLSystem");
		XUiController panel = this.host.xui.FindWindowGroupByName("rwgLSystem").GetChildByType<XUiC_RWGLSystem>();
		Assert.Equal("10", ((XUiC_TextInput)panel.GetChildById("xRandomNum")).Text);
		// "abc" for levelNum and an empty xRandomNum leave Level at 5 and LenMod at 25. Only the
		// text box keeps "abc".
		this.Run("type axiom F+F-F", "type xRandomNum 25", "type levelNum 5", "type levelNum abc", "type xRandomNum");
		Assert.Equal("F+F-F", RWG2.MathUtils.RoadCreator.Axiom);
		Assert.Equal(25, RWG2.MathUtils.RoadCreator.LenMod);
		Assert.Equal(5, RWG2.MathUtils.RoadCreator.Level);
		Assert.Equal("abc", ((XUiC_TextInput)panel.GetChildById("levelNum")).Text);
		Assert.Equal("F+F-F", this.binding("rwgLSystem", "axiom"));
		Assert.Equal("5", this.binding("rwgLSystem", "levelNum"));
		Assert.Equal("25", this.binding("rwgLSystem", "xRandomNum"));
		Assert.IsType<XUiC_LSystemRuleEntry>(panel.GetChildById("rule"));
		Assert.IsType<XUiC_LSystemRandomEntry>(panel.GetChildById("random"));
	}

	[Fact]
	public void TableLaysOutItsChildrenInSortedColumns()
	{
		this.Run("open rwgLSystem");
		XUiController table = this.host.xui.FindWindowGroupByName("rwgLSystem").GetChildById("fields");
		Func<string, string> at = id => { UnityEngine.Vector3 p = table.GetChildById(id).ViewComponent.uiTransform.localPosition; return p.x + "," + p.y; };
		// Columns sit at x 4 and 12, and rows step down by 6 from -3: -3, -9, -15, -21.
		Assert.Equal("4,-3", at("axiom"));
		Assert.Equal("12,-3", at("axiomValue"));
		Assert.Equal("4,-9", at("levelNum"));
		Assert.Equal("12,-15", at("rule"));
		Assert.Equal("4,-21", at("xRandomNum"));
		// The table itself sits at 10, -40.
		Assert.Equal("10,-40", ((XUiV_Table)table.ViewComponent).uiTransform.localPosition.x + "," + ((XUiV_Table)table.ViewComponent).uiTransform.localPosition.y);
		// Loading a table with an unknown sorting value throws ArgumentException.
		Assert.Throws<ArgumentException>(() => this.host.xui.LoadWindows(XElement.Parse("<xui><window_group name='t'><table sorting='sideways'/></window_group></xui>")));
	}
}
