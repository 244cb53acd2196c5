using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of col x row item slots. Each slot under <see cref="grid"/> shows its item's icon and
/// count. Drops and pick-ups that reach a slot go through the virtual hooks, and additions and
/// removals are passed on to the change listeners.
/// </summary>
public class NGuiInvGrid : MonoBehaviour
{
	public int col;

	public int row;

	protected ItemStack[] items;

	protected Transform grid;

	protected UIGrid uiGrid;

	protected EntityPlayerLocal player;

	private readonly List<IInvGridChangedListener> listeners = new List<IInvGridChangedListener>();

	protected virtual void Awake()
	{
		this.player = GameManager.Instance.World.player;
	}

	protected virtual void OnEnable()
	{
		if (this.items == null)
		{
			this.items = new ItemStack[this.col * this.row];
			this.ClearItemStack();
		}
		if (this.grid == null)
		{
			this.grid = base.transform;
		}
		if (this.grid.childCount == 0)
		{
			this.createSlots();
		}
		this.UpdateContent();
	}

	/// <summary>
	/// A slot per cell: the icon sprite and count label, and a background shown when highlighted.
	/// </summary>
	protected virtual void createSlots()
	{
		for (int i = 0; i < this.col * this.row; i++)
		{
			GameObject slot = new GameObject("slot" + i);
			slot.transform.parent = this.grid;
			slot.AddComponent<UISprite>();
			slot.AddComponent<UILabel>();
			GameObject background = new GameObject("background");
			background.transform.parent = slot.transform;
			background.SetActive(false);
		}
	}

	public virtual void OnItemAdded(int _idx, ItemStack _itemStack)
	{
		foreach (IInvGridChangedListener listener in this.listeners)
		{
			listener.OnInvGridItemAdded(this, _idx, _itemStack);
		}
	}

	public virtual void OnItemRemoved(int _idx)
	{
		foreach (IInvGridChangedListener listener in this.listeners)
		{
			listener.OnInvGridItemRemoved(this, _idx, this.items[_idx]);
		}
	}

	public virtual void OnItemCountChanged(int _idx, int _count)
	{
		this.items[_idx].count = _count;
	}

	public virtual bool IsDropEnabled()
	{
		return true;
	}

	public virtual bool CanSplitStack()
	{
		return true;
	}

	/// <summary>
	/// A stack dropped on slot _idx: it fills an empty slot or joins a stack of its kind that has
	/// room. False when the drop is refused.
	/// </summary>
	public bool OnDrop(int _idx, ItemStack _itemStack)
	{
		ItemStack slot = this.items[_idx];
		if (!this.IsDropEnabled())
		{
			return false;
		}
		if (slot.IsEmpty())
		{
			this.items[_idx] = _itemStack;
			this.OnItemAdded(_idx, _itemStack);
		}
		else if (slot.CanStackWith(_itemStack) && slot.count + _itemStack.count <= ItemClass.GetForId(slot.itemValue.type).Stacknumber.Value)
		{
			this.OnItemCountChanged(_idx, slot.count + _itemStack.count);
		}
		else
		{
			return false;
		}
		this.UpdateContent();
		return true;
	}

	/// <summary>
	/// Picks up _count from slot _idx, the whole stack when it cannot be split; the count change
	/// comes first, then the removal once the slot is empty. An empty slot gives nothing.
	/// </summary>
	public ItemStack OnPickup(int _idx, int _count)
	{
		if (this.items[_idx].IsEmpty())
		{
			return ItemStack.Empty.Clone();
		}
		ItemStack taken = this.items[_idx].Clone();
		if (this.CanSplitStack())
		{
			taken.count = Math.Min(_count, taken.count);
		}
		this.OnItemCountChanged(_idx, this.items[_idx].count - taken.count);
		if (this.items[_idx].count <= 0)
		{
			this.items[_idx] = ItemStack.Empty.Clone();
			this.OnItemRemoved(_idx);
		}
		this.UpdateContent();
		return taken;
	}

	public void SetContent(ItemStack[] _items, bool _updateContent = true)
	{
		this.items = _items;
		if (_updateContent)
		{
			this.UpdateContent();
		}
	}

	public void SetContentNoUiUpdate(ItemStack[] _items)
	{
		this.SetContent(_items, false);
	}

	public void UpdateContent()
	{
		for (int i = 0; this.grid != null && i < this.items.Length && i < this.grid.childCount; i++)
		{
			Transform slot = this.grid.GetChild(i);
			bool isEmpty = this.items[i].IsEmpty();
			slot.GetComponent<UISprite>().spriteName = isEmpty ? string.Empty : ItemClass.GetForId(this.items[i].itemValue.type).Icon;
			slot.GetComponent<UILabel>().text = isEmpty ? string.Empty : this.items[i].count.ToString();
		}
	}

	public ItemStack[] GetItemStack()
	{
		return this.items;
	}

	public void ClearItemStack()
	{
		for (int i = 0; i < this.items.Length; i++)
		{
			this.items[i] = ItemStack.Empty.Clone();
		}
	}

	public bool IsItemStackEmpty()
	{
		return Array.TrueForAll(this.items, s => s.IsEmpty());
	}

	public void EnableBackground(int _idx, bool _enable)
	{
		if (this.grid != null && _idx < this.grid.childCount)
		{
			this.grid.GetChild(_idx).Find("background").gameObject.SetActive(_enable);
		}
	}

	public void AddChangeListener(IInvGridChangedListener _listener)
	{
		this.listeners.Add(_listener);
	}

	/// <summary>
	/// Fills the bag grid, then the belt grid, with the stack, taking off its count what they
	/// take. The two slot lists are not filled here: every caller passes null.
	/// </summary>
	public static void TransferItemStackToBagAndBeltNoUpdate(NGuiInvGrid _bag, NGuiInvGrid _belt, ref ItemStack _itemStack, List<int> _changedBagSlots, List<int> _changedBeltSlots)
	{
		if (!Inventory.AddItem(_bag.items, _itemStack))
		{
			Inventory.AddItem(_belt.items, _itemStack);
		}
	}
}
