/*
 * Feeds each player's health percentage, every frame, to the blood emitter on that player's
 * fighter. After enabling it waits two frames. On the third Update it picks, from all BloodControl
 * objects, the one whose FighterManager model id matches each player character's prefab.
 */
using UnityEngine;
using System.Linq;

public class BattleBloodControl : MonoBehaviour
{
    int twoFramesDelay;

    CharacterInfo char1;
    CharacterInfo char2;

    BloodControl blood1;
    BloodControl blood2;

    void OnEnable()
    {
        twoFramesDelay = 2;
    }

    void Update()
    {
        if(twoFramesDelay > 0)
        {
            twoFramesDelay--;
            return;
        }

        if(twoFramesDelay == 0)
        {
            char1 = MainManager.Instance.glInfo.player1Character;
            char2 = MainManager.Instance.glInfo.player2Character;

            var bloods = FindObjectsOfType<BloodControl>();

            blood1 = bloods.First(p => p.GetComponent<FighterManager>().idFighterModel == char1.characterPrefab.GetComponent<FighterManager>().idFighterModel);
            blood2 = bloods.First(p => p.GetComponent<FighterManager>().idFighterModel == char2.characterPrefab.GetComponent<FighterManager>().idFighterModel);

            // Going to -1 stops the lookup from running again until the next OnEnable sets the
            // counter back to 2.
            twoFramesDelay--;
        }

        if(blood1 != null && blood2 != null)
        {
            // Example: 30 of 120 life points gives 100 * 30 / 120 = 25.
            blood1.EmitForHealthPercentage(100f * char1.currentLifePoints / char1.lifePoints);
            blood2.EmitForHealthPercentage(100f * char2.currentLifePoints / char2.lifePoints);
        }
    }
}
