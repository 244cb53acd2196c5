public delegate void XUiEvent_TrackedQuestChanged();

/// <summary>
/// The quest that the HUD tracks; a change is announced through OnTrackedQuestChanged.
/// </summary>
public class QuestTracker
{
	public event XUiEvent_TrackedQuestChanged OnTrackedQuestChanged;

	private Quest trackedQuest;

	public Quest TrackedQuest
	{
		get { return this.trackedQuest; }
		set
		{
			this.trackedQuest = value;
			if (this.OnTrackedQuestChanged != null)
			{
				this.OnTrackedQuestChanged();
			}
		}
	}
}
