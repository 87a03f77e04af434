/*
 * Turns a serialized item row into a runtime item that registers its cost, distance and melee
 * values as named variables in LANRIDORVariables and seeds an ownership flag in PlayerPrefs.
 */
using UnityEngine;
using BraroLia;
using BraroLia.Localization;

namespace BraroLia
{
	namespace LANRIDORShop
	{
		[System.Serializable]
		public class ItemBalanceSerialized
		{
			public string name;
			public bool onStart;
			public int cost;
			public int melee;
			public float distance;
		}

		public class ItemBalance
		{
			public string name;
			public bool onStart;
			public int cost;
			public string varHasItem;
			public string varItemCost;
			public int melee;
			public float distance;
			public string varItemDistance;
			public string varItemMelee;

			public ItemBalance( ItemBalanceSerialized data )
			{
				name = data.name;
				onStart = data.onStart;
				cost = data.cost;
				melee = data.melee;
				distance = data.distance;

				varItemCost = "%" + data.name + "_COST%";
				LANRIDORVariables.Instance.SetVariable (varItemCost, data.cost);

				varHasItem = "HAS " + data.name;
				// The ownership flag is written only when absent, so a bought item stays owned and
				// onStart only sets the first-run default.
				if( !PlayerPrefs.HasKey( varHasItem ))
				{
					PlayerPrefs.SetInt( varHasItem, data.onStart ? 1 : 0 );
				}

				varItemDistance = "%" + data.name + "_DISTANCE%";
				LANRIDORVariables.Instance.SetVariable (varItemDistance, data.distance);

				varItemMelee = "%" + data.name + "_MELLEE%";
				LANRIDORVariables.Instance.SetVariable (varItemMelee, data.melee);
			}
		}
	}
}
