/// <summary>
/// Has no members of its own and acts as a plain XUiController.
/// </summary>
public class XUiC_LSystemRuleEntry : XUiController
{
}
