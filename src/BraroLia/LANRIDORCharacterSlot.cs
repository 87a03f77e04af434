/*
 * Shows one character card in the skills shop and handles buying and selecting it.
 * SetCharacterBalance must run first, since it supplies the character and index that BuyCharacter,
 * SelectCharacter and Show read. Ownership lives in PlayerPrefs under the character's "HAS" key,
 * and the selection lives under "currentViewId".
 */
using UnityEngine;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.Localization;
using UnityEngine.UI;

namespace BraroLia
{
	namespace LANRIDORShop.SkillsShop
	{
		public class LANRIDORCharacterSlot : MonoBehaviour
		{
			public LANRIDORTextLocalizator titleText;
			public Text costText;
			public GameObject buttonBuyItem;
			public GameObject buttonSelectItem;

			private CharacterBalance character;
			private int index;

			public bool isBought { get; private set; }

			void Start()
			{
			}

			void Update()
			{
			}

			internal void SetCharacterBalance ( CharacterBalance characterBalance, int index )
			{
				this.index = index;
				character = characterBalance;

				titleText.TextKey = character.name;
				costText.text = character.cost.ToString ();

				isBought = PlayerPrefs.GetInt (character.varHasCharacter) != 0;
				buttonBuyItem.SetActive (!isBought);

				int selectedCharacter = PlayerPrefs.GetInt ("currentViewId", 0);
				// Select is offered only for an owned character that is not the saved selection;
				// with no saved key, index 0 counts as selected.
				buttonSelectItem.SetActive ( isBought && (index != selectedCharacter) );
			}

			public void BuyCharacter()
			{
				if (!isBought)
				{
					int money = LANRIDORVariables.Instance.GetInt ("%MONEY%");
					if (money >= character.cost)
					{
						LANRIDORVariables.Instance.SaveVariable ("%MONEY%", money - character.cost );
						PlayerPrefs.SetInt (character.varHasCharacter, 1);
						isBought = true;
						buttonBuyItem.SetActive (!isBought);
						// A purchase also selects the character, and BUY fires last so listeners
						// already see it owned.
						SelectCharacter ();

						// Flurry Event "Buy Item" character.name
						LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item", character.name);
						LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.BUY );
					}
					else
					{
						LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.NO_MONEY );
					}
				}
			}

			public void SelectCharacter()
			{
				PlayerPrefs.SetInt ("currentViewId", index);
				buttonSelectItem.SetActive (false);
			}

			public void Show()
			{
				LANRIDORVariables.Instance.SetVariable (character.varCost, character.cost);
			}
		}
	}
}
