using System.Collections.Generic;
using GUI_2;

/// <summary>
/// The gamepad button hints, kept per type; a type's hints are shown while it is enabled.
/// </summary>
public class XUiC_GamepadCalloutWindow : XUiController
{
	public enum CalloutType
	{
		Menu
	}

	public Dictionary<CalloutType, List<string>> callouts = new Dictionary<CalloutType, List<string>>();

	public HashSet<CalloutType> enabledTypes = new HashSet<CalloutType>();

	public void ClearCallouts(CalloutType _type)
	{
		this.callouts[_type] = new List<string>();
	}

	public void AddCallout(UIUtils.ButtonIcon _button, string _action, CalloutType _type)
	{
		if (!this.callouts.ContainsKey(_type))
		{
			this.ClearCallouts(_type);
		}
		this.callouts[_type].Add(_button + ": " + Localization.Get(_action, string.Empty));
	}

	public void EnableCallouts(CalloutType _type, float _fadeTime)
	{
		this.enabledTypes.Add(_type);
	}

	public void DisableCallouts(CalloutType _type)
	{
		this.enabledTypes.Remove(_type);
	}
}
