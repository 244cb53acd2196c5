/*
 * Tracks window groups by ID, with all known groups in windowGroups and the open ones in a private
 * list. Open adds a group and calls its OnOpen only when it is not already open. Close removes a
 * group and calls OnClose only when it is open. Update passes the frame time to each open group.
 */
using System.Collections.Generic;

/// <summary>
/// Opens and closes the window groups by name; the open ones are updated each frame.
/// </summary>
public class GUIWindowManager
{
	public List<XUiWindowGroup> windowGroups = new List<XUiWindowGroup>();

	private readonly List<XUiWindowGroup> openGroups = new List<XUiWindowGroup>();

	public bool IsWindowOpen(string _name)
	{
		return this.openGroups.Exists(g => g.ID == _name);
	}

	public void Open(string _name, bool _bModal, bool _bIsNotEscClosable, bool _bCloseAllOpenWindows)
	{
		XUiWindowGroup windowGroup = this.windowGroups.Find(g => g.ID == _name);
		if (!this.IsWindowOpen(_name))
		{
			this.openGroups.Add(windowGroup);
			windowGroup.OnOpen();
		}
	}

	public void Close(string _name)
	{
		XUiWindowGroup windowGroup = this.openGroups.Find(g => g.ID == _name);
		if (windowGroup != null)
		{
			this.openGroups.Remove(windowGroup);
			windowGroup.OnClose();
		}
	}

	public void Update(float _dt)
	{
		// Iterates over a copy, so a group's Update may open or close groups during the loop.
		foreach (XUiWindowGroup windowGroup in this.openGroups.ToArray())
		{
			windowGroup.Update(_dt);
		}
	}
}
