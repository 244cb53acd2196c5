using System;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// A kind of block, read from blocks.xml; its type is its place in the file, and the first, air, is 0.
/// </summary>
public class Block
{
	public static Block[] list;

	public string Name;

	public int Weight;

	public static void Load(XElement _root)
	{
		Block.list = _root.Elements("block").Select(e => new Block
		{
			Name = (string)e.Attribute("name"),
			Weight = (int?)e.Attribute("weight") ?? 0
		}).ToArray();
	}

	/// <summary>
	/// The block of that name, or air when there is none.
	/// </summary>
	public static BlockValue GetBlockValue(string _name)
	{
		return new BlockValue
		{
			type = Math.Max(Array.FindIndex(Block.list, b => b.Name == _name), 0)
		};
	}

	public string GetLocalizedBlockName()
	{
		return Localization.Get(this.Name, string.Empty);
	}

	public int GetWeight()
	{
		return this.Weight;
	}
}
