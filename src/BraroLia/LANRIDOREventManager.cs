/*
 * A global publish-subscribe hub: each event's listeners are kept as one combined delegate, added
 * and removed by delegate arithmetic, and TriggerEvent calls them in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace BraroLia
{
	public enum LANRIDOREvent
	{
		CLOUD_LOADED,
		BUY,
		NO_MONEY,
		UPDATE_GUI
	}

	public static class LANRIDOREventManager
	{
		private static Dictionary<LANRIDOREvent, Action> listeners = new Dictionary<LANRIDOREvent, Action>();

		public static void AddEventListener( LANRIDOREvent evt, Action listener )
		{
			Action current;
			listeners.TryGetValue (evt, out current);
			listeners [evt] = current + listener;
		}

		public static void RemoveEventListener( LANRIDOREvent evt, Action listener )
		{
			Action current;
			if( listeners.TryGetValue (evt, out current) )
			{
				listeners [evt] = current - listener;
			}
		}

		public static void TriggerEvent( LANRIDOREvent evt )
		{
			Action current;
			// Removing the last listener leaves a null delegate under the key, so the null check
			// is needed as well as the lookup.
			if( listeners.TryGetValue (evt, out current) && current != null )
			{
				current ();
			}
		}
	}
}
