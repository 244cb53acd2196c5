/*
 * Holds the running world and game time, and loads the shared config data. Awake registers the
 * static Instance, picks up the time already in GameTimer, and reads the config files once per
 * process behind a static flag. StartWorld stores the craft timer setting, replaces World and
 * notifies OnWorldChanged listeners. Update advances time by the frame's delta and writes it back
 * as ticks at 20 per second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public World World;

	public event Action<World> OnWorldChanged;

	private static bool configLoaded;

	private double worldTime;

	protected void Awake()
	{
		GameManager.Instance = this;
		// For example, 200 ticks resume as 10.0 seconds.
		this.worldTime = GameTimer.Instance.ticks / 20.0;
		if (!GameManager.configLoaded)
		{
			GameManager.configLoaded = true;
			Localization.Load(File.ReadAllLines(GameManager.ConfigPath("Localization.txt")));
			Block.Load(XDocument.Load(GameManager.ConfigPath("blocks.xml")).Root);
			ItemClass.Load(XDocument.Load(GameManager.ConfigPath("items.xml")).Root);
			// Recipes resolve their item names through ItemClass, so items must be loaded first.
			CraftingManager.Load(XDocument.Load(GameManager.ConfigPath("recipes.xml")).Root);
			QuestClass.Load(XDocument.Load(GameManager.ConfigPath("quests.xml")).Root);
		}
	}

	public static string ConfigPath(string _file)
	{
		return Path.Combine(AppContext.BaseDirectory, "Data", "Config", _file);
	}

	/// <summary>
	/// Starts a new world with its local player and the game's craft timer setting.
	/// </summary>
	public void StartWorld(int _craftTimer)
	{
		GameStats.SetInt(EnumGameStats.CraftTimer, _craftTimer);
		this.World = new World();
		if (this.OnWorldChanged != null)
		{
			this.OnWorldChanged(this.World);
		}
	}

	public static void ShowTooltip(EntityPlayerLocal _player, string _text)
	{
		Debug.Log("Tooltip: " + _text);
	}

	public void ItemDropServer(ItemStack _itemStack, Vector3 _position, Vector3 _offset, int _entityId, float _lifetime)
	{
		Vector3 position = new Vector3(_position.x + _offset.x, _position.y + _offset.y, _position.z + _offset.z);
		this.World.droppedItems.Add(new KeyValuePair<Vector3, ItemStack>(position, _itemStack));
		Debug.Log(string.Format("Dropped {0} x{1} at {2}", ItemClass.GetForId(_itemStack.itemValue.type).Name, _itemStack.count, position));
	}

	protected void Update()
	{
		this.worldTime += Time.deltaTime;
		// The cast truncates, so 10.07 seconds gives 201 ticks rather than 201.4.
		GameTimer.Instance.ticks = (ulong)(this.worldTime * 20.0);
	}
}
