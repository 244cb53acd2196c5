/// <summary>
/// A crafting skill. Level n needs n * 100 experience to reach the next.
/// </summary>
public class Skill
{
	public string Name;

	public int Level = 1;

	private int experience;

	public Skill(string _name)
	{
		this.Name = _name;
	}

	public float PercentThisLevel
	{
		get { return (float)this.experience / this.expToNextLevel; }
	}

	private int expToNextLevel
	{
		get { return this.Level * 100; }
	}

	/// <summary>
	/// Levels up while the experience covers the next level, up to _maxLevel (-1: no limit).
	/// </summary>
	public void AddExperience(int _exp, bool _notify, int _maxLevel, bool _fromCrafting)
	{
		this.experience += _exp;
		while (this.experience >= this.expToNextLevel && (_maxLevel < 0 || this.Level < _maxLevel))
		{
			this.experience -= this.expToNextLevel;
			this.Level++;
		}
	}
}
