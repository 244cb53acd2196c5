/*
 * The local player as the game code reads it: an eight-slot bag and belt, skills, quests, health,
 * position and experience.
 */
using UnityEngine;

public class EntityPlayerLocal
{
	public Bag bag = new Bag(8);

	/// <summary>
	/// The belt.
	/// </summary>
	public Inventory inventory = new Inventory(8);

	public Skills Skills = new Skills();

	public QuestJournal QuestJournal = new QuestJournal();

	public int belongsPlayerId = 1;

	/// <summary>
	/// IsDead holds at 0 or below.
	/// </summary>
	public int Health = 100;

	public Vector3 position;

	/// <summary>
	/// For example, 2500 experience gives level 1 + 2 = 3.
	/// </summary>
	private int experience;

	/// <summary>
	/// One level for each 1000 experience, from 1.
	/// </summary>
	public int GetLevel()
	{
		return 1 + this.experience / 1000;
	}

	public void AddExp(int _exp)
	{
		this.experience += _exp;
	}

	public bool IsDead()
	{
		return this.Health <= 0;
	}

	public Vector3 GetPosition()
	{
		return this.position;
	}
}
