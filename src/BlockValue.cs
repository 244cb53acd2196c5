/// <summary>
/// A block's type, its index in Block.list, with air as 0.
/// </summary>
public struct BlockValue
{
	public int type;
}
