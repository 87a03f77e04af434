/*
 * Shows one skill's level bar and upgrade button for a character and spends %MONEY% on upgrades.
 * ShowSkill must run before Upgrade. After each upgrade, the BUY event lets listeners refresh, and
 * UpdateLevels redraws this slot.
 */
using UnityEngine;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.Localization;
using UnityEngine.UI;

public class LANRIDORSkillSlot : MonoBehaviour
{
	public Sprite activeLevel;
	public Sprite availableLevel;
	public Sprite disabledLevel;

	public Image[] levelIndicators;
	public LANRIDORTextLocalizator descriptionText;
	public LANRIDORTextLocalizator costText;
	public GameObject buyButton;
	public GameObject costObject;

	private CharacterSkill skill;
	private SkillBalance balance;
	private string varCost;
	private string varDescription;
	private bool upgradeable;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void ShowSkill(CharacterSkill characterSkill, int index, bool canUpgrade)
	{
		upgradeable = canUpgrade;
		skill = characterSkill;
		balance = LANRIDORShopBalance.Instance.skills [index];
		// Each slot index gets its own cost variable, so several slots can show different prices
		// at once.
		varCost = "%SKILL_COST_" + index + "%";
		varDescription = skill.skillName;

		descriptionText.TextKey = varDescription;

		UpdateLevels ();
	}

	private void UpdateLevels()
	{
		// The buy button and price show only below maxLevel and when the character is owned.
		buyButton.SetActive (skill.currentLevel < skill.maxLevel && upgradeable);
		costObject.SetActive (skill.currentLevel < skill.maxLevel && upgradeable);
		if ( skill.currentLevel < skill.maxLevel )
		{
			LANRIDORVariables.Instance.SetVariable (varCost, balance.costs[skill.currentLevel]);
			costText.TextKey = varCost;
		}

		for (int i = 0; i < levelIndicators.Length; i++)
		{
			// With level 2, max 4 and six indicators, indicators 0-1 are active, 2-3 are available
			// and 4-5 are disabled.
			if (i < skill.currentLevel)
			{
				levelIndicators [i].sprite = activeLevel;
			} else
			if (i < skill.maxLevel)
			{
				levelIndicators [i].sprite = availableLevel;
			} else
			{
				levelIndicators [i].sprite = disabledLevel;
			}
		}
	}

	public void Upgrade()
	{
		if (skill.currentLevel < skill.maxLevel)
		{
			int money = LANRIDORVariables.Instance.GetInt ("%MONEY%");
			// The next level's cost is indexed by the current level, matching the price shown in
			// UpdateLevels.
			int cost = balance.costs [skill.currentLevel];
			if ( money >= cost )
			{
				LANRIDORVariables.Instance.SaveVariable ("%MONEY%", money - cost );

				skill.Upgrade ();

				LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.BUY );

				// Flurry Event "Skill" skill.skillName level
				LANRIDORFlurry.Instance.pSetEventNameKeyVal ("Skill", skill.skillName, skill.currentLevel.ToString());
			} else
			{
				LANRIDOREventManager.TriggerEvent ( LANRIDOREvent.NO_MONEY );
			}
		}
		UpdateLevels ();
	}
}
