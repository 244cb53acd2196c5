/*
 * Fans a selected quest entry out to the objectives, rewards and description windows, which Init
 * finds among its children. Opening the group also opens the QuestTrackerDetailGroup_ID window if
 * needed, installs gamepad menu callouts for setting a quest active and abandoning it, and selects
 * the objectives tab. Closing disables the menu callouts and closes that window again.
 */
using GUI_2;

public partial class XUiC_QuestWindowGroup : XUiController
{

	private XUiC_QuestObjectivesWindow currentObjectiveWindow;

	private XUiC_QuestRewardsWindow currentRewardWindow;

	private XUiC_QuestDescriptionWindow currentDescriptionWindow;

	public override void Init()
	{
		base.Init();
		this.currentObjectiveWindow = base.GetChildByType<XUiC_QuestObjectivesWindow>();
		this.currentRewardWindow = base.GetChildByType<XUiC_QuestRewardsWindow>();
		this.currentDescriptionWindow = base.GetChildByType<XUiC_QuestDescriptionWindow>();
	}

	/// <summary>
	/// Relies on Init having found all three child windows; any missing one throws here.
	/// </summary>
	public void SetQuest(XUiC_QuestEntry q)
	{
		this.currentObjectiveWindow.SetQuest(q);
		this.currentRewardWindow.SetQuest(q);
		this.currentDescriptionWindow.SetQuest(q);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (!base.xui.playerUI.windowManager.IsWindowOpen(QuestTrackerDetailGroup_ID))
		{
			base.xui.playerUI.windowManager.Open(QuestTrackerDetailGroup_ID, false, false, true);
		}
		// Clearing first keeps callouts left over from another menu from piling up with these two.
		this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonSouth, "quest_setActive", XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonEast, "quest_abandon", XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0.0f);
		XUiC_WindowSelector windowSelector = this.xui.FindWindowGroupByName(QuestTrackerDetailGroup_ID).GetChildByType<XUiC_WindowSelector>();
		if (windowSelector != null)
		{
			// Resets the selector to the objectives tab on every open.
			windowSelector.SetSelected("ObjectivesWindow");
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
		// The check avoids closing a window that is no longer open.
		if (base.xui.playerUI.windowManager.IsWindowOpen(QuestTrackerDetailGroup_ID))
		{
			base.xui.playerUI.windowManager.Close(QuestTrackerDetailGroup_ID);
		}
	}
}
