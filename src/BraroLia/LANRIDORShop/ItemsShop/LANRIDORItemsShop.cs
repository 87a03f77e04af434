/*
 * Pages a fixed row of item slots over the shop's item list, showing a sliding window of
 * slotCountOnScene slots and saving the page under "itemsShopPageIndex".
 */
using UnityEngine;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;

namespace BraroLia.LANRIDORShop.ItemsShop
{
	public class LANRIDORItemsShop : MonoBehaviour 
	{ 
		public GameObject buttonPrev;
		public GameObject buttonNext;

		public int pagesTotal;
		public int pageIndex;

		public LANRIDORItemSlot[] items;

		public int slotCountOnScene = 3;
		public int slotCountTotal = 6;
		public int slideSlotCountToSlide = 1;

		void Start()
		{
			Debug.Log ("ItemShop Init");
			// Counts window positions: with 6 slots, 3 on screen and a step of 1, (6 - 3 + 1) / 1
			// gives 4 pages, indexes 0 to 3.
			pagesTotal = ( slotCountTotal - slotCountOnScene + 1 )/slideSlotCountToSlide;
			if(!PlayerPrefs.HasKey( "itemsShopPageIndex" ) )
			{
				// A first run stores the inspector value unclamped; later runs clamp the saved
				// index into the page range.
				PlayerPrefs.SetInt( "itemsShopPageIndex", pageIndex );
			} else
			{
				pageIndex = Mathf.Clamp ( PlayerPrefs.GetInt( "itemsShopPageIndex" ), 0, pagesTotal - 1);
			}

			for(int i = 0; i < slotCountTotal; i++ )
			{
				// Slots past the end of the balance list are hidden; the items array must hold at
				// least slotCountTotal slots.
				if( i < LANRIDORShopBalance.Instance.items.Count)
				{
					items [i].SetItemBalance (LANRIDORShopBalance.Instance.items [i]);
				}
				else
				{
					items [i].gameObject.SetActive(false);
				}
			}

			Show ();
		}

		public void Show()
		{
			buttonPrev.SetActive ( pageIndex > 0 );
			buttonNext.SetActive ( pageIndex < pagesTotal - 1 );
			PlayerPrefs.SetInt( "itemsShopPageIndex", pageIndex );

			for(int i = 0; i < slotCountTotal; i++ )
			{
				// Only slots inside the window that hold an item are shown.
				items [i].gameObject.SetActive ( i >= pageIndex && i < pageIndex + slotCountOnScene && i < LANRIDORShopBalance.Instance.items.Count );
			}

			LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.UPDATE_GUI );
		}

		public void PrevPage()
		{
			this.pageIndex = Mathf.Clamp ( pageIndex - slideSlotCountToSlide, 0, pagesTotal - 1);
			Show ();
		}
		public void NextPage()
		{
			this.pageIndex = Mathf.Clamp ( pageIndex + slideSlotCountToSlide, 0, pagesTotal - 1);
			Show ();
		}

		void Update () 
		{

		}
	}
}
