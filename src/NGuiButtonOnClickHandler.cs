using UnityEngine;

/// <summary>
/// Hands a click on its button to the delegate, with the button's transform.
/// </summary>
public class NGuiButtonOnClickHandler : MonoBehaviour
{
	public INGuiButtonOnClick OnClickDelegate;

	public void OnClick()
	{
		if (this.OnClickDelegate != null)
		{
			this.OnClickDelegate.NGuiButtonOnClick(base.transform);
		}
	}
}
