using UnityEngine;

/// <summary>
/// The visible part of an XUi element: its game object under the parent element's, its position
/// and whether it is shown.
/// </summary>
public class XUiView
{
	public string id;

	public Transform uiTransform;

	public Vector2 position;

	private XUiController controller;

	private bool isVisible = true;

	public XUiView(string _id)
	{
		this.id = _id;
	}

	public bool IsVisible
	{
		get { return this.isVisible; }
		set
		{
			this.isVisible = value;
			if (this.uiTransform != null)
			{
				this.uiTransform.gameObject.SetActive(value);
			}
		}
	}

	public virtual void SetDefaults(XUiController _parent)
	{
		this.controller = _parent;
	}

	public virtual void InitView()
	{
		this.uiTransform = new GameObject(this.id).transform;
		if (this.controller.Parent != null)
		{
			this.uiTransform.parent = this.controller.Parent.ViewComponent.uiTransform;
		}
		this.IsVisible = this.isVisible;
	}

	public virtual void Update(float _dt)
	{
	}

	/// <summary>
	/// False for an attribute that this view does not know.
	/// </summary>
	public virtual bool ParseAttribute(string attribute, string value, XUiController _parent)
	{
		switch (attribute)
		{
		case "pos":
			this.position = Utils.ParseVector2(value);
			return true;
		case "visible":
			this.IsVisible = bool.Parse(value);
			return true;
		}
		return false;
	}
}
