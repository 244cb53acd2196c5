/*
 * Lays children out as a downward grid by configuring a UITable component on the view's own game
 * object. ParseAttribute fills Columns, Padding and Sorting from markup, and InitView copies them
 * onto the component. The setters only store fields, so values changed after InitView do not reach
 * the table.
 */
using System;
using UnityEngine;

public class XUiV_Table : XUiView
{
	public XUiV_Table(string _id) : base(_id)
	{
	}

	public override void InitView()
	{
		base.InitView();
		// Reuses a table already on the object instead of adding a second one.
		this.Table = this.uiTransform.gameObject.GetOrAddComponent<UITable>();
		// Inactive children are left out of the layout.
		this.Table.hideInactive = true;
		this.Table.sorting = this.Sorting;
		this.Table.direction = UITable.Direction.Down;
		this.Table.columns = this.Columns;
		this.Table.padding = this.Padding;
		this.uiTransform.localScale = Vector3.one;
		this.uiTransform.localPosition = new Vector3(this.position.x, this.position.y, 0f);
		// Lays out immediately; the pending flag makes the first Update lay out once more.
		this.Table.Reposition();
	}

	public UITable Table
	{
		get
		{
			return this.mTable;
		}
		set
		{
			this.mTable = value;
		}
	}

	public UITable.Sorting Sorting
	{
		get
		{
			return this.mSorting;
		}
		set
		{
			this.mSorting = value;
		}
	}

	public int Columns
	{
		get
		{
			return this.mColumns;
		}
		set
		{
			this.mColumns = value;
		}
	}

	public Vector2 Padding
	{
		get
		{
			return this.mPadding;
		}
		set
		{
			this.mPadding = value;
		}
	}

	public override void SetDefaults(XUiController _parent)
	{
		base.SetDefaults(_parent);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.mRepositionPending)
		{
			this.mRepositionPending = false;
			this.Table.Reposition();
		}
	}

	public override bool ParseAttribute(string attribute, string value, XUiController _parent)
	{
		// Names the base class accepts are not checked here.
		if (!base.ParseAttribute(attribute, value, _parent))
		{
			switch (attribute)
			{
			case "columns":
				// Non-numeric text makes int.Parse throw.
				this.Columns = int.Parse(value);
				return true;
			case "padding":
				this.Padding = Utils.ParseVector2(value);
				return true;
			case "sorting":
				// Matches names regardless of case; an unknown name throws.
				this.Sorting = (UITable.Sorting)Enum.Parse(typeof(UITable.Sorting), value, true);
				return true;
			}
			return false;
		}
		return true;
	}

	private UITable mTable;

	private UITable.Sorting mSorting;

	private int mColumns;

	private Vector2 mPadding;

	/// <summary>
	/// Starts true and is only ever cleared, so Update repositions exactly once.
	/// </summary>
	private bool mRepositionPending = true;
}
