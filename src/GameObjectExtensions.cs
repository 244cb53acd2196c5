/*
 * Returns the game object's component of type T, adding one only when it has none.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static T GetOrAddComponent<T>(this GameObject _gameObject) where T : Component, new()
	{
		T component = _gameObject.GetComponent<T>();
		return (component != null) ? component : _gameObject.AddComponent<T>();
	}
}
