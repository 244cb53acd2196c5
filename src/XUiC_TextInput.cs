public delegate void XUiEvent_InputOnChangedEventHandler(XUiController _sender, string _text);

/// <summary>
/// A text field. Text set by code is shown as it is; text typed by the user raises OnChangeHandler,
/// and the window group's bindings are refreshed after it.
/// </summary>
public class XUiC_TextInput : XUiController
{
	public event XUiEvent_InputOnChangedEventHandler OnChangeHandler;

	public string Text = string.Empty;

	public void OnInputChanged(string _text)
	{
		this.Text = _text;
		if (this.OnChangeHandler != null)
		{
			this.OnChangeHandler(this, _text);
		}
		base.WindowGroup.RefreshBindings(true);
	}
}
