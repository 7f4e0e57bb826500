/*
 * Game event that carries one readonly context name, set only by its constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
	public class UIContextFullyLoadedEvent : GameEvent
	{
		public readonly string ContextName;

		public UIContextFullyLoadedEvent(string name)
		{
			ContextName = name;
		}
	}

}
