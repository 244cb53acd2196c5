using System;
using System.Linq;

/// <summary>
/// One item: its type (0 is no item), its parts and attachments, quality, loaded rounds and wear.
/// </summary>
public class ItemValue
{
	public static readonly ItemValue None = new ItemValue(0, false);

	public int type;

	public ItemValue[] Parts;

	public ItemValue[] Attachments = new ItemValue[0];

	public int Quality;

	/// <summary>
	/// Rounds loaded.
	/// </summary>
	public int Meta;

	public byte SelectedAmmoTypeIndex;

	/// <summary>
	/// Wear, from 0 (new) up to MaxUseTimes.
	/// </summary>
	public float UseTimes;

	public ItemValue(int _type, bool _createDefaultParts)
	{
		this.type = _type;
		ItemClass itemClass = ItemClass.GetForId(_type);
		this.Parts = new ItemValue[(itemClass == null) ? 0 : itemClass.PartNames.Length];
		for (int i = 0; _createDefaultParts && i < this.Parts.Length; i++)
		{
			this.Parts[i] = ItemClass.GetItem(itemClass.PartNames[i], true);
		}
	}

	public float MaxUseTimes
	{
		get { return (ItemClass.GetForId(this.type) == null) ? 0f : ItemClass.GetForId(this.type).Degradation; }
	}

	public bool IsEmpty()
	{
		return this.type == 0;
	}

	public ItemValue Clone()
	{
		ItemValue itemValue = (ItemValue)base.MemberwiseClone();
		itemValue.Parts = Array.ConvertAll(this.Parts, p => (p == null) ? null : p.Clone());
		itemValue.Attachments = Array.ConvertAll(this.Attachments, a => (a == null) ? null : a.Clone());
		return itemValue;
	}

	public override bool Equals(object _other)
	{
		ItemValue other = _other as ItemValue;
		return other != null && other.type == this.type && other.Quality == this.Quality && other.Meta == this.Meta && other.SelectedAmmoTypeIndex == this.SelectedAmmoTypeIndex && other.UseTimes == this.UseTimes && other.Parts.SequenceEqual(this.Parts) && other.Attachments.SequenceEqual(this.Attachments);
	}

	public override int GetHashCode()
	{
		return this.type;
	}

	/// <summary>
	/// The block this item places, air when none.
	/// </summary>
	public BlockValue ToBlockValue()
	{
		return Block.GetBlockValue(this.IsEmpty() ? null : ItemClass.GetForId(this.type).Name);
	}
}
