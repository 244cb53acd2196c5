/// <summary>
/// A value read from the data files. It equals an equal DataItem and an equal plain value alike.
/// </summary>
public class DataItem<T>
{
	public T Value;

	public DataItem(T _value)
	{
		this.Value = _value;
	}

	public override bool Equals(object _other)
	{
		DataItem<T> other = _other as DataItem<T>;
		return object.Equals(this.Value, (other != null) ? other.Value : _other);
	}

	public override int GetHashCode()
	{
		return (this.Value == null) ? 0 : this.Value.GetHashCode();
	}
}
