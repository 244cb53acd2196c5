/// <summary>
/// The player's bag: an Inventory of the given size, adding nothing.
/// </summary>
public class Bag : Inventory
{
	public Bag(int _size) : base(_size)
	{
	}
}
