/*
 * Shows the tracked quest's name, subtitle, icon and objective list in a window group that stays
 * hidden in split screen. OnOpen subscribes to the quest tracker and the player's quest journal.
 * Their handlers swap CurrentQuest or set IsDirty, and Update later pushes the quest into the
 * objective list and refreshes bindings, but only while the tracker is shown. Binding names are
 * resolved through a static name-to-index map built on first use.
 */
using System.Collections.Generic;


public class XUiC_QuestTrackerWindow : XUiController
{

	public static string ID = string.Empty;

	private XUiC_QuestTrackerObjectiveList questObjectiveList;

	private EntityPlayerLocal player;

	private bool isShowTracker = false;

	private Quest currentQuest = null;

	public Quest CurrentQuest
	{
		get { return this.currentQuest; }
		set
		{
			this.currentQuest = value;
			// Cases 0 to 2 of GetBindingValue read currentQuestClass whenever currentQuest is
			// non-null, so the two are always reassigned together here.
			this.currentQuestClass = ((null != this.currentQuest) ? QuestClass.GetQuest(this.currentQuest.ID) : null);
			if (this.isShowTracker)
			{
				// A hidden tracker skips the immediate refresh; Update catches up once it is shown
				// and dirty.
				base.RefreshBindings(true);
			}
		}
	}

    private QuestClass currentQuestClass;

	public override void Init()
	{
		base.Init();
		// Publishes the owning group's ID through the static field.
		XUiC_QuestTrackerWindow.ID = WindowGroup.ID;
		this.questObjectiveList = base.GetChildByType<XUiC_QuestTrackerObjectiveList>();
		// Passes false in split screen, which clears isShowTracker and hides the view, so Update
		// never refreshes it.
		this.ShowQuestTracker(!LocalPlayerManager.isSplitScreen);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// The player is fetched lazily on the first Update; the death checks below rely on it
		// being set by then.
		if (this.player == null)
		{
			this.player = base.xui.playerUI.entityPlayer;
		}

		// 如果处于可见状态，死亡以后，设为脏 等上下文设定
		if (ViewComponent.IsVisible && this.player.IsDead())
		{
			IsDirty = true;
		}
		else if (!ViewComponent.IsVisible && !this.player.IsDead())
		{
			IsDirty = true;
		}

		// Dirty state persists while the tracker is hidden and is consumed on the first Update
		// after it is shown.
		if (IsDirty && isShowTracker)
		{
			questObjectiveList.Quest = currentQuest;
			base.RefreshBindings(true);
			IsDirty = false;
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		base.xui.QuestTracker.OnTrackedQuestChanged += new XUiEvent_TrackedQuestChanged(this.HandleTrackedQuestChanged);
		base.xui.playerUI.entityPlayer.QuestJournal.QuestChanged += new QuestJournal.QuestEvent(this.HandleQuestUpdate);
		base.xui.playerUI.entityPlayer.QuestJournal.RefreshQuestLevel();

		// Reads the tracked quest on every open, so changes made while closed are not lost.
		this.CurrentQuest = this.xui.QuestTracker.TrackedQuest;

		this.ShowQuestTracker(!LocalPlayerManager.isSplitScreen);
	}

	public override void OnClose()
	{
		base.OnClose();
        if (XUi.IsGameRunning())
        {
            // Removing a freshly created delegate works because delegate equality compares target
            // and method.
            base.xui.QuestTracker.OnTrackedQuestChanged -= new XUiEvent_TrackedQuestChanged(this.HandleTrackedQuestChanged);
            base.xui.playerUI.entityPlayer.QuestJournal.QuestChanged -= new QuestJournal.QuestEvent(this.HandleQuestUpdate);
        }
    }

	private void HandleTrackedQuestChanged()
	{
		this.CurrentQuest = base.xui.QuestTracker.TrackedQuest;
		this.IsDirty = true;
	}

	private void HandleQuestUpdate(Quest quest)
	{
		// Journal updates for quests other than the tracked one are ignored.
		if (this.CurrentQuest == quest)
		{
			this.IsDirty = true;
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName != null)
		{
            if (XUiC_QuestTrackerWindow.dictionary == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
				dictionary.Add("name", 0);
				dictionary.Add("subtitle", 1);
				dictionary.Add("icon", 2);
				dictionary.Add("questIsActive", 3);
				dictionary.Add("isEmpty", 4);
				dictionary.Add("questIconHeight", 5);
				XUiC_QuestTrackerWindow.dictionary = dictionary;
			}
			int fieldIndex;
			if (XUiC_QuestTrackerWindow.dictionary.TryGetValue(fieldName, out fieldIndex))
			{
				switch (fieldIndex)
				{
				case 0:
					value = (this.currentQuest == null) ? string.Empty : this.currentQuestClass.Name;
					return true;
				case 1:
					value = ((this.currentQuest == null) ? string.Empty : this.currentQuestClass.SubTitle);
					return true;
				case 2:
					value = ((this.currentQuest == null) ? string.Empty : this.currentQuestClass.Icon);
					return true;
				case 3:
					// Stays false until Update has cached the player, and whenever the player is
					// dead or no quest is tracked.
					value = (this.currentQuest != null && XUi.IsGameRunning() && this.player != null && !this.player.IsDead()).ToString();
					return true;
				case 4:
					value = (this.currentQuest == null).ToString();
					return true;
				case 5:
					if (this.currentQuest == null)
					{
						value = "0";
					}
					else
					{
						// Reserves 27 per objective; for example, 3 objectives give "81".
						value = (this.currentQuest.Objectives.Count * 27).ToString();
					}
					return true;
				}
			}
		}
		// Null or unknown field names return false without consulting the base class.
		return false;
	}

	public void ShowQuestTracker(bool _show)
	{
		this.isShowTracker = _show;
		base.ViewComponent.IsVisible = _show;
	}

	/// <summary>
	/// Shared by every instance and filled on the first binding request.
	/// </summary>
	private static Dictionary<string, int> dictionary;
}
