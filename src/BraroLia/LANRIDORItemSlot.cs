/*
 * Shows one shop item and buys it with the shared %MONEY% variable. SetItemBalance must run before
 * BuyItem, which reads the stored item.
 */
using UnityEngine;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.Localization;

namespace BraroLia
{
	namespace LANRIDORShop
	{
		namespace ItemsShop
		{
			public class LANRIDORItemSlot : MonoBehaviour
			{
				public LANRIDORTextLocalizator titleText;
				public LANRIDORTextLocalizator costText;
				public LANRIDORTextLocalizator descriptionText;
				public GameObject buttonBuyItem;

				private ItemBalance item;
				private bool isBought;

				void Start()
				{
				}

				void Update()
				{
				}

				public void SetItemBalance( ItemBalance itemBalance )
				{
					item = itemBalance;
					titleText.TextKey = item.name;
					costText.TextKey = item.varItemCost;
					// Texts are keys resolved by the localizator. An item whose melee is 1 shows
					// "MELEE"; any other item shows "DISTANCE+" joined to its distance variable,
					// such as "DISTANCE+%X_DISTANCE%" for an item named X.
					descriptionText.TextKey = item.melee != 1 ? "DISTANCE+" + item.varItemDistance : "MELEE";

					isBought = PlayerPrefs.GetInt (item.varHasItem) != 0;
					buttonBuyItem.SetActive (!isBought);
				}

				public void BuyItem()
				{
					if (!isBought)
					{
						int money = LANRIDORVariables.Instance.GetInt ("%MONEY%");
						if (money >= item.cost)
						{
							LANRIDORVariables.Instance.SaveVariable ("%MONEY%", money - item.cost );
							// BUY is raised before the ownership flag and isBought are written.
							LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.BUY );
							PlayerPrefs.SetInt (item.varHasItem, 1);
							isBought = true;
							buttonBuyItem.SetActive (!isBought);

							// Flurry Event "Buy Item" item.name
							LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item", item.name);
						}
						else
						{
							LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.NO_MONEY );
						}
					}
				}
			}
		}
	}
}
