/// <summary>
/// Base class of item actions; ItemActionAttack and ItemActionRanged derive from it.
/// </summary>
public class ItemAction
{
}
