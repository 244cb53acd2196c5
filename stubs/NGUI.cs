// Stand-in for the NGUI library: the widgets and layouts that the game's code calls, written for this
// project because the library cannot be had here.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;

	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
}

public class UITable : MonoBehaviour
{
	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom
	}

	public enum Direction
	{
		Down,
		Up
	}

	public bool hideInactive;

	public Sorting sorting;

	public Direction direction;

	public int columns;

	public Vector2 padding;

	/// <summary>
	/// Lays the children out in rows of <see cref="columns"/> cells (one row when 0). Children have
	/// no size here, so each cell is the padding on every side: cell i of a row starts at
	/// padding.x + i * 2 * padding.x, and rows go down (or up) the same way.
	/// </summary>
	public void Reposition()
	{
		List<Transform> cells = new List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (!this.hideInactive || child.gameObject.activeSelf)
			{
				cells.Add(child);
			}
		}
		if (this.sorting == Sorting.Alphabetic)
		{
			cells.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		}
		float sign = (this.direction == Direction.Down) ? -1f : 1f;
		for (int i = 0; i < cells.Count; i++)
		{
			int column = (this.columns > 0) ? i % this.columns : i;
			int row = (this.columns > 0) ? i / this.columns : 0;
			cells[i].localPosition = new Vector3(this.padding.x * (1 + 2 * column), sign * this.padding.y * (1 + 2 * row), 0f);
		}
	}
}
