/*
 * Builds the player's window groups from an XML tree and drives them each frame. LoadWindows sends
 * each window_group element through parse, which recurses over the elements. For each element,
 * parse makes a view, hands plain attributes to it and records {field} attributes as bindings on
 * the owning controller. initViews then sets up the views, and the group's Init runs only after
 * all of its views are ready.
 */
using System;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The player's XUi: the window groups read from XUi.xml. An element with controller="Name" gets an
/// XUiC_Name controller and the other elements plain ones; the element names the view (table is
/// XUiV_Table); each attribute goes to the view, and a {field} value is a binding of the nearest
/// element that names a controller.
/// </summary>
public class XUi : MonoBehaviour
{
	public LocalPlayerUI playerUI = new LocalPlayerUI();

	public QuestTracker QuestTracker = new QuestTracker();

	public XUiC_GamepadCalloutWindow calloutWindow;

	protected void Awake()
	{
		this.playerUI.entityPlayer = GameManager.Instance.World.player;
		this.LoadWindows(XDocument.Load(GameManager.ConfigPath("XUi.xml")).Root);
	}

	public void LoadWindows(XElement _root)
	{
		foreach (XElement element in _root.Elements("window_group"))
		{
			XUiWindowGroup windowGroup = new XUiWindowGroup
			{
				ID = (string)element.Attribute("name")
			};
			// The group is its own window group, so every child copies it through WindowGroup in
			// parse.
			windowGroup.WindowGroup = windowGroup;
			this.parse(element, windowGroup, windowGroup);
			this.initViews(windowGroup);
			windowGroup.Init();
			this.playerUI.windowManager.windowGroups.Add(windowGroup);
		}
		// This lookup runs after all groups are added; without a callouts group, calloutWindow
		// stays as it was.
		XUiWindowGroup callouts = this.FindWindowGroupByName("callouts");
		if (callouts != null)
		{
			this.calloutWindow = callouts.GetChildByType<XUiC_GamepadCalloutWindow>();
		}
	}

	private void parse(XElement _element, XUiController _controller, XUiController _bindingOwner)
	{
		string name = _element.Name.LocalName;
		// The upper-cased element name picks the view class, so table gives XUiV_Table; an unknown
		// name falls back to XUiView.
		Type viewType = typeof(XUi).Assembly.GetType("XUiV_" + char.ToUpper(name[0]) + name.Substring(1)) ?? typeof(XUiView);
		_controller.xui = this;
		_controller.ViewComponent = (XUiView)Activator.CreateInstance(viewType, (string)_element.Attribute("name") ?? name);
		_controller.ViewComponent.SetDefaults(_controller);
		foreach (XAttribute attribute in _element.Attributes())
		{
			// A value such as {count} binds field count to this attribute and never reaches
			// ParseAttribute.
			if (attribute.Value.StartsWith("{") && attribute.Value.EndsWith("}"))
			{
				_bindingOwner.Bindings.Add(new BindingItem
				{
					FieldName = attribute.Value.Substring(1, attribute.Value.Length - 2),
					Attribute = attribute.Name.LocalName,
					View = _controller.ViewComponent
				});
			}
			else if (attribute.Name.LocalName != "controller")
			{
				_controller.ViewComponent.ParseAttribute(attribute.Name.LocalName, attribute.Value, _controller);
			}
		}
		foreach (XElement element in _element.Elements())
		{
			string controllerName = (string)element.Attribute("controller");
			// GetType is called with throwOnError set, so an unknown controller name throws
			// instead of falling back.
			XUiController child = (controllerName == null) ? new XUiController() : (XUiController)Activator.CreateInstance(typeof(XUi).Assembly.GetType("XUiC_" + controllerName, true));
			child.Parent = _controller;
			child.WindowGroup = _controller.WindowGroup;
			_controller.Children.Add(child);
			// A child without a controller passes its bindings up to the nearest owner that names
			// one.
			this.parse(element, child, (controllerName == null) ? _bindingOwner : child);
		}
	}

	private void initViews(XUiController _controller)
	{
		// Each parent view is initialised before its children.
		_controller.ViewComponent.InitView();
		foreach (XUiController child in _controller.Children)
		{
			this.initViews(child);
		}
	}

	public XUiWindowGroup FindWindowGroupByName(string _name)
	{
		return this.playerUI.windowManager.windowGroups.Find(g => g.ID == _name);
	}

	/// <summary>
	/// True while a world is loaded.
	/// </summary>
	public static bool IsGameRunning()
	{
		return GameManager.Instance != null && GameManager.Instance.World != null;
	}

	protected void Update()
	{
		this.playerUI.windowManager.Update(Time.deltaTime);
	}
}
