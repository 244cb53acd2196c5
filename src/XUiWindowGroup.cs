/// <summary>
/// The root controller of a window group, opened and closed as one by its ID.
/// </summary>
public class XUiWindowGroup : XUiController
{
	public string ID;
}
