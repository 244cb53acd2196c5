using System;
using System.Collections.Generic;

/// <summary>
/// The logic behind one element of an XUi window. Init, Update, OnOpen and OnClose pass down to
/// the children; bindings are the {field} attribute values of the views that it owns.
/// </summary>
public class XUiController
{
	public XUi xui;

	public XUiController Parent;

	public XUiWindowGroup WindowGroup;

	public XUiView ViewComponent;

	public bool IsDirty;

	public List<XUiController> Children = new List<XUiController>();

	public List<BindingItem> Bindings = new List<BindingItem>();

	public virtual void Init()
	{
		foreach (XUiController child in this.Children)
		{
			child.Init();
		}
	}

	public virtual void Update(float _dt)
	{
		this.ViewComponent.Update(_dt);
		foreach (XUiController child in this.Children)
		{
			child.Update(_dt);
		}
	}

	public virtual void OnOpen()
	{
		this.RefreshBindings(false);
		foreach (XUiController child in this.Children)
		{
			child.OnOpen();
		}
	}

	public virtual void OnClose()
	{
		foreach (XUiController child in this.Children)
		{
			child.OnClose();
		}
	}

	public virtual bool GetBindingValue(ref string value, BindingItem binding)
	{
		return false;
	}

	/// <summary>
	/// Sets each bound attribute of the views to the value that GetBindingValue gives; with
	/// _forceAll the children's bindings too.
	/// </summary>
	public void RefreshBindings(bool _forceAll = false)
	{
		foreach (BindingItem binding in this.Bindings)
		{
			string value = string.Empty;
			if (this.GetBindingValue(ref value, binding))
			{
				binding.Value = value;
				binding.View.ParseAttribute(binding.Attribute, value, this);
			}
		}
		for (int i = 0; _forceAll && i < this.Children.Count; i++)
		{
			this.Children[i].RefreshBindings(true);
		}
	}

	public T GetChildByType<T>() where T : XUiController
	{
		return (T)this.findChild(c => c is T);
	}

	/// <summary>
	/// The first controller below this one whose view has that id (its name in the XML).
	/// </summary>
	public XUiController GetChildById(string _id)
	{
		return this.findChild(c => c.ViewComponent.id == _id);
	}

	private XUiController findChild(Predicate<XUiController> _match)
	{
		foreach (XUiController child in this.Children)
		{
			XUiController found = _match(child) ? child : child.findChild(_match);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
