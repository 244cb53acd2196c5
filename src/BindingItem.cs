/// <summary>
/// An attribute of a view bound to a field of its controller, written {field} in the XML.
/// </summary>
public class BindingItem
{
	public string FieldName;

	public string Attribute;

	public XUiView View;

	/// <summary>
	/// The value last set.
	/// </summary>
	public string Value = string.Empty;
}
