/*
 * Writes the current character's skill values and owned items into the Text on the same object
 * once the shop balance is ready. If the balance is already inited, this renders at Start;
 * otherwise it waits for CLOUD_LOADED, whose listener is dropped in OnDisable.
 */
using UnityEngine;
using BraroLia.LANRIDORShop;
using BraroLia;
using BraroLia.Localization;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameTestBalance : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(LANRIDORShopBalance.Instance.IsInited)
		{
			OnBalanceLoaded ();
		} else
		{
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, this.OnBalanceLoaded);
		}
	}

	void OnDisable()
	{	
		LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.CLOUD_LOADED, this.OnBalanceLoaded);
	}

	private void OnBalanceLoaded()
	{
		Text text = GetComponent<Text>();
		string testString = string.Empty;

		int charID = LANRIDORVariables.Instance.GetInt ("%CURRENT_CHARACTER%");

		CharacterBalance currentCharacter = LANRIDORShopBalance.Instance.characters [charID];
		List <ItemBalance> items = LANRIDORShopBalance.Instance.items;

		testString += "Character: ";
		
		testString += "Skills:\n";
		foreach (CharacterSkill skill in currentCharacter.skills)
		{
			// Each value comes from GetSkillValue at the skill's current level.
			testString += skill.skillName + ": " + LANRIDORShopBalance.Instance.GetSkillValue ( skill.skillName, skill.currentLevel ) + "\n";
		}

		testString += "Items:\n";
		foreach (ItemBalance item in items)
		{
			// Only items whose "HAS" flag is exactly 1 are listed.
			if(PlayerPrefs.GetInt (item.varHasItem) == 1)
			{
				testString += item.name + ": " + ( item.melee == 1 ? "MELEE" : "DISTANCE " + item.distance ) + "\n";
			}
		}
		text.text = testString;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
