public class ItemActionRanged : ItemActionAttack
{
	public int BulletsPerMagazine;

	/// <summary>
	/// True when the weapon is loaded with one whole magazine item (a pack of rounds), not round by
	/// round.
	/// </summary>
	public bool SingleMagazine;

	public bool IsSingleMagazineUsage()
	{
		return this.SingleMagazine;
	}
}
