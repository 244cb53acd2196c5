/// <summary>
/// Picks which window of its group is shown, by name.
/// </summary>
public class XUiC_WindowSelector : XUiController
{
	public string Selected;

	public void SetSelected(string _name)
	{
		this.Selected = _name;
	}
}
