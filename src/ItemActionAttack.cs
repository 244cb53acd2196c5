public class ItemActionAttack : ItemAction
{
	/// <summary>
	/// The items that load this weapon, by ammo type index.
	/// </summary>
	public string[] MagazineItemNames;
}
