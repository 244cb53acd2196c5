using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A running world: the local player and the stacks dropped on the ground, with where they lie.
/// </summary>
public class World
{
	public EntityPlayerLocal player = new EntityPlayerLocal();

	public List<KeyValuePair<Vector3, ItemStack>> droppedItems = new List<KeyValuePair<Vector3, ItemStack>>();
}
