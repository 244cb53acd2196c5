using UnityEngine;

namespace Audio
{
	/// <summary>
	/// There is no sound device here: a sound that is played is reported on the log instead.
	/// </summary>
	public static class Manager
	{
		public static void BroadcastPlay(string _soundName)
		{
			Debug.Log("Sound: " + _soundName);
		}
	}
}
