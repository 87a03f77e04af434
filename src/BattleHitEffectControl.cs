/*
 * Plays a star hit effect on a player's fighter each time that player's whole-number health drops.
 * Like the blood control, it waits two frames after enabling. It then matches one HitEffect per
 * player by FighterManager model id and stores each player's starting health. On every later frame
 * it compares floored current health with the stored value and lowers the stored value when a drop
 * fires.
 */
using UnityEngine;
using System.Linq;

public class BattleHitEffectControl : MonoBehaviour
{
    int twoFramesDelay;

    CharacterInfo char1;
    CharacterInfo char2;
    int prevHp1;
    int prevHp2;

    HitEffect hit1;
    HitEffect hit2;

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

            var hits = FindObjectsOfType<HitEffect>();

            hit1 = hits.First(p => p.GetComponent<FighterManager>().idFighterModel == char1.characterPrefab.GetComponent<FighterManager>().idFighterModel);
            hit2 = hits.First(p => p.GetComponent<FighterManager>().idFighterModel == char2.characterPrefab.GetComponent<FighterManager>().idFighterModel);

            // Seeding from the current health stops the first compared frame from counting as a
            // hit.
            prevHp1 = Mathf.FloorToInt(char1.currentLifePoints);
            prevHp2 = Mathf.FloorToInt(char2.currentLifePoints);

            twoFramesDelay--;
        }

        if(hit1 != null && hit2 != null)
        {
            int hp1 = Mathf.FloorToInt(char1.currentLifePoints);
            int hp2 = Mathf.FloorToInt(char2.currentLifePoints);

            // Apart from this, the stored value only moves down, so resetting at full health lets
            // the next drop register. Example: stored 40, health restored to 100, a hit to 90
            // fires because the stored value is now 100.
            if(hp1 == Mathf.FloorToInt(char1.lifePoints))
                prevHp1 = hp1;
            
            if(hp2 == Mathf.FloorToInt(char2.lifePoints))
                prevHp2 = hp2;

            // Flooring means a loss within one whole point fires nothing. For example, 57.9 to
            // 57.2 floors to 57 both times.
            if(prevHp1 > hp1)
            {
                prevHp1 = hp1;
                hit1.RefreshStars(1f);
            }

            if(prevHp2 > hp2)
            {
                prevHp2 = hp2;
                hit2.RefreshStars(1f);
            }
        }
    }
}
