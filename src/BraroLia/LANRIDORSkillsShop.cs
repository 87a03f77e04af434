/*
 * Runs the character page of the shop: one character card plus its skill slots, with prev and next
 * buttons cycling through the LANRIDORShopBalance characters. The chosen index persists in
 * %CURRENT_CHARACTER%, and Show rebuilds the card, the skill slots and the camera position from
 * it. Two BUY listeners refresh the page after a purchase: UpdateMoney, paired with Start and
 * OnDestroy, and Show, paired with OnEnable and OnDisable. StartGame and OnClose only invoke the
 * static OnNext and OnPrev actions, which start as empty lambdas and do nothing until other code
 * attaches handlers.
 */
using UnityEngine;
using BraroLia;
using BraroLia.Localization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BraroLia
{
	namespace LANRIDORShop.SkillsShop
	{
		public class LANRIDORSkillsShop : MonoBehaviour
		{
			public static System.Action OnNext = () => {};
			public static System.Action OnPrev = () => {};

			public GameObject buttonPrev;
			public GameObject buttonNext;

			public LANRIDORSkillSlot [] skillSlots;
			
			public LANRIDORCharacterSlot[] characterSlots;

			public string varCurrentCharacter = "%CURRENT_CHARACTER%";
			[SerializeField] private Text moneyText;
			[SerializeField] private Transform camera;

			[SerializeField] private float camOffset = 10f;
			private float startCamX;
			[SerializeField] private GameObject btnNext;

			private string varPageIndex = "skillsShopPageIndex";
		
			void Start ()
			{
				if( LANRIDORVariables.Instance == null )
				{	// ignore ShopTest scene
					return;
				}

				LANRIDORVariables.Instance.LoadVariable ( varCurrentCharacter );
				// A first run stores character 0, so Show has an index to read.
				if( !LANRIDORVariables.Instance.HasVariable( varCurrentCharacter ) )
				{
					LANRIDORVariables.Instance.SaveVariable ( varCurrentCharacter, 0f );
				}

				// This starting x is the base from which Show offsets the camera by camOffset per
				// character; for example, character 2 with an offset of 10 sits 20 units right.
				startCamX = camera.localPosition.x;

				UpdateMoney();

				Show();

				LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, UpdateMoney);
			}

			void OnDestroy()
			{
				LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.BUY, UpdateMoney);
			}

			private void UpdateMoney()
			{
				moneyText.text = LANRIDORVariables.Instance.GetInt ("%MONEY%").ToString();
			}

			public void OnCheat()
			{
				int money = LANRIDORVariables.Instance.GetInt ("%MONEY%");
				LANRIDORVariables.Instance.SaveVariable ("%MONEY%", money + 1000 );

				LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.BUY );
			}

			public void Show()
			{
				// The next button appears only when the active scene has build index 0.
				btnNext.SetActive(SceneManager.GetActiveScene().buildIndex == 0);

				int currentCharacter = (int)LANRIDORVariables.Instance.GetVariable ( varCurrentCharacter );
				characterSlots [0].SetCharacterBalance (LANRIDORShopBalance.Instance.characters [currentCharacter], currentCharacter );

				for(int i = 0; i < skillSlots.Length; i++ )
				{
					if( i < LANRIDORShopBalance.Instance.characters[currentCharacter].skills.Count )
					{
						skillSlots [i].gameObject.SetActive(true);
						// Character skills are built in the same order as the global skill list,
						// so slot i lines up with skills[i], which LANRIDORSkillSlot reads by
						// index. Upgrades are allowed only when the character is owned.
						skillSlots [i].ShowSkill ( LANRIDORShopBalance.Instance.characters[currentCharacter].skills[i], i, characterSlots[0].isBought);
					}
					else
					{
						skillSlots [i].gameObject.SetActive(false);
					}
				}
				// Dirty hack to camera move
				camera.localPosition = new Vector3(startCamX + camOffset * currentCharacter, camera.localPosition.y, camera.localPosition.z);
			}

			void OnEnable()
			{
				LANRIDOREventManager.AddEventListener ( LANRIDOREvent.BUY , this.Show );

				LANRIDORFlurry.Instance.pSetEventStr ("Shop");
			}

			void OnDisable()
			{
				LANRIDOREventManager.RemoveEventListener ( LANRIDOREvent.BUY , this.Show );

				LANRIDORFlurry.Instance.pSetEventStr("Close shop");
			}

			public void PrevPage()
			{
				int currentCharacter = (int)LANRIDORVariables.Instance.GetVariable ( varCurrentCharacter );
				currentCharacter--;
				if (currentCharacter < 0)
				{
					// Both page methods wrap: with 3 characters, prev from 0 goes to 2 and next
					// from 2 goes to 0.
					currentCharacter = LANRIDORShopBalance.Instance.characters.Count - 1;
				}
				LANRIDORVariables.Instance.SaveVariable ( varCurrentCharacter, currentCharacter);
				Show();
			}
			public void NextPage()
			{
				int currentCharacter = (int)LANRIDORVariables.Instance.GetVariable ( varCurrentCharacter );
				currentCharacter++;
				if (currentCharacter >= LANRIDORShopBalance.Instance.characters.Count)
				{
					currentCharacter = 0;
				}
				LANRIDORVariables.Instance.SaveVariable ( varCurrentCharacter, currentCharacter);
				Show();
			}
			public void StartGame()
			{
				OnNext();
			}

            public void OnClose()
            {
                OnPrev();
            }
		}
	}
}
