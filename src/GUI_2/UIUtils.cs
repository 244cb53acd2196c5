/*
 * Gamepad face-button identifiers for button icons, in the GUI_2 namespace.
 */
namespace GUI_2
{
	public static class UIUtils
	{
		public enum ButtonIcon
		{
			FaceButtonSouth,
			FaceButtonEast
		}
	}
}
