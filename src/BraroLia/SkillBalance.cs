/*
 * Holds the shop balance tables and derives per-character skill state from them.
 * LANRIDORShopBalance is a lazily created singleton filled by three Init calls. Each character
 * builds one CharacterSkill per loaded skill, so InitSkillsBalance must run before
 * InitCharactersBalance, which alone sets IsInited. Skill levels and ownership persist in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using BraroLia;

namespace BraroLia
{
	namespace LANRIDORShop
	{
		public class SkillBalance
		{
			public string name;
			public int baseValue;
			public List<int> costs;
			public List<int> values;

			public SkillBalance(string skillName, Dictionary<string, int> data)
			{
				name = skillName;

				costs = new List<int>();
				values = new List<int>();
				// The row must have a "baseValue" column; that key does not start with "value", so
				// it stays out of the values list.
				baseValue = data ["baseValue"];

				foreach (string rowKey in data.Keys)
				{
					// Columns whose names begin with "value" or "cost" are appended in the order
					// data.Keys yields them, and that order decides which level each entry serves.
					if( rowKey.IndexOf("value") == 0 )
					{
						values.Add (data [rowKey]);
					}

					if( rowKey.IndexOf("cost") == 0 )
					{
						costs.Add (data [rowKey]);
					}
				}
			}
		}

		public class CharacterSkill
		{
			public string skillName;
			public string characterName;
			public int minLevel;
			public int maxLevel;
			public int currentLevel;
			public string varSkillLevel;

			public CharacterSkill(string skillName, string characterName, int minLevel, int maxLevel)
			{
				this.skillName = skillName;
				this.characterName = characterName;
				this.minLevel = minLevel;
				this.maxLevel = maxLevel;
				// The key joins character and skill, so each character keeps its own level for the
				// same skill.
				this.varSkillLevel = characterName + "_" + skillName + "_LEVEL";

				if(!PlayerPrefs.HasKey(varSkillLevel))
				{
					PlayerPrefs.SetInt (varSkillLevel, minLevel);
				}

				this.currentLevel = Mathf.Clamp (PlayerPrefs.GetInt (varSkillLevel), minLevel, maxLevel);
			}

			public void Upgrade()
			{
				// At maxLevel the level stays put but is still written back.
				currentLevel = Mathf.Clamp (currentLevel + 1, minLevel, maxLevel);
				PlayerPrefs.SetInt (varSkillLevel, currentLevel);
			}
		}
		public class CharacterBalance 
		{
			public string name;
			public bool onStart;
			public int cost;
			public string varHasCharacter;
			public List<CharacterSkill> skills;

			public string varCost = "%CHARACTER_COST%";

			public CharacterBalance(string characterName, Dictionary<string, int> data)
			{
				this.skills = new List<CharacterSkill>();
				this.name = characterName;
				this.onStart = data ["onStart"] != 0;
				this.cost = data ["cost"];
			  
				// Items use the same "HAS " prefix, so a character and an item with the same name
				// share one ownership key.
				varHasCharacter = "HAS " + name;
				if( !PlayerPrefs.HasKey( varHasCharacter))
				{
					PlayerPrefs.SetInt (varHasCharacter, onStart ? 1 : 0);
				}

				foreach (SkillBalance balance in LANRIDORShopBalance.Instance.skills)
				{
					// Without NAME_MIN or NAME_MAX columns for a skill, its range is 0 to 10.
					int min = 0;
					int max = 10;

					if(data.ContainsKey ( balance.name+"_MIN" ))
					{
						min = data [balance.name + "_MIN"];
					}
					if(data.ContainsKey ( balance.name+"_MAX" ))
					{
						max = data [balance.name + "_MAX"];
					}

					this.skills.Add ( new CharacterSkill ( balance.name, name, min, max ));
				}
			}
		}

		public class LANRIDORShopBalance
		{
			public List <ItemBalance> items;
			public List<SkillBalance> skills;
			public List<CharacterBalance> characters;
			public bool IsInited { get; private set; }

			private static LANRIDORShopBalance instance;
			private LANRIDORShopBalance()
			{
				IsInited = false;
			}

			public static LANRIDORShopBalance Instance
			{
				get {
					if( instance == null )
					{
						instance = new LANRIDORShopBalance();
					}

					return instance;
				}
			}

			public void InitItemsBalance( ItemBalanceSerialized[] balance )
			{
				items = new List<ItemBalance>();
				for(int i = 0; i < balance.Length; i++)
				{
					items.Add ( new ItemBalance(balance[i]));
				}
			}

			public void InitSkillsBalance( SheetTable<int> balance )
			{
				skills = new List<SkillBalance>();
				foreach (string rowName in balance.rowNames)
				{
					skills.Add ( new SkillBalance ( rowName, balance.GetRow( rowName ) ) );
				}
			}

			public void InitCharactersBalance( SheetTable<int> balance )
			{
				characters = new List<CharacterBalance>();
				foreach (string rowName in balance.rowNames)
				{
					characters.Add ( new CharacterBalance (rowName, balance.GetRow(rowName)));
				}
				IsInited = true;
			}

			public CharacterSkill GetCharacterSkill( string characterName, string skillName)
			{
				CharacterBalance character = characters.Find (c => c.name == characterName);
				// Returns null when either the character or the skill name is not found.
				return character == null ? null : character.skills.Find (s => s.skillName == skillName);
			}

			public int GetSkillValue(string skillName, int level )
			{
				foreach( SkillBalance sb in skills ) 
				{
					if( sb.name == skillName )
					{
						// Level 0 or below gives baseValue, and level n gives values[n - 1]. With
						// values 5, 8 and 12, level 2 gives 8 and level 4 gives 0, as does an
						// unknown skill name.
						if( level <= 0)
						{
							return sb.baseValue;
						} else 	if( level <= sb.values.Count )
						{
							return sb.values[level-1];
						} else
						{	// Next Skill LvL is Locked
							return 0;
						}
					}
				}
				return 0;
			}
				
			public int GetSkillCost(string skillName, int level )
			{
				foreach( SkillBalance sb in skills ) 
				{
					if( sb.name == skillName )
					{
						// costs[level] is the price of going from level to level + 1; a level at
						// or past the end of the list, or an unknown skill, costs 0.
						return level >= sb.costs.Count ? 0 : sb.costs[ level ];
					}
				}
				return 0;
			}
		}
	}
}
