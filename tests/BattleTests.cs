/*
 * Checks the battle effect components against two fighters whose life is changed between frames.
 * Battle<T> builds two character prefabs with model ids 1 and 2, a MainManager holding both
 * characters, two scene fighters that each have four blood children and a hidden stars child, and
 * finally the component under test. Each test then edits char1's currentLifePoints, steps the
 * engine and reads fighter1's active blood count or stars state, with fighter2 as the fighter that
 * must not react.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : EngineTest
{
    CharacterInfo char1, char2;
    GameObject fighter1, fighter2;

    void Battle<T>() where T : Component
    {
        char1 = new CharacterInfo { characterPrefab = Prefab("Prefab1", typeof(FighterManager)), lifePoints = 100, currentLifePoints = 100 };
        char2 = new CharacterInfo { characterPrefab = Prefab("Prefab2", typeof(FighterManager)), lifePoints = 100, currentLifePoints = 100 };
        char1.characterPrefab.GetComponent<FighterManager>().idFighterModel = 1;
        char2.characterPrefab.GetComponent<FighterManager>().idFighterModel = 2;
        // MainManager gets glInfo before it wakes, and T is made last, once the manager and both
        // fighters are in the scene.
        Make<MainManager>(m => m.glInfo = new GlobalInfo { player1Character = char1, player2Character = char2 });
        fighter2 = Fighter(2);
        fighter1 = Fighter(1);
        Make<T>();
    }

    static GameObject Fighter(int id)
    {
        var go = FirstScreen.Child(null, "Fighter" + id, typeof(FighterManager), typeof(BloodControl), typeof(HitEffect));
        // Each scene fighter's model id matches the id set on its character's prefab, 1 or 2.
        go.GetComponent<FighterManager>().idFighterModel = id;
        go.GetComponent<BloodControl>().bloods = Objects("Blood", 4, go);
        go.GetComponent<HitEffect>().stars = FirstScreen.Child(go, "Stars");
        go.GetComponent<HitEffect>().stars.SetActive(false);
        return go;
    }

    static int Blood(GameObject fighter)
    {
        // Counts the active blood children, so the result runs from 0 to 4.
        return fighter.GetComponent<BloodControl>().bloods.Count(b => b.activeSelf);
    }

    static bool Stars(GameObject fighter)
    {
        return fighter.GetComponent<HitEffect>().stars.activeSelf;
    }

    [Fact]
    public void BloodFollowsEachFightersLifeFromTheThirdFrame()
    {
        // The first two steps leave all four bloods shown, and the third brings both fighters to
        // none at full life.
        Battle<BattleBloodControl>();
        Engine.Step();
        Engine.Step();
        Assert.Equal(4, Blood(fighter1));

        Engine.Step();
        Assert.Equal(0, Blood(fighter1));
        Assert.Equal(0, Blood(fighter2));

        // At 60 of 100 life, 2 of the 4 bloods show; at 5, all 4 show; back at 100, none show.
        char1.currentLifePoints = 60;
        Engine.Step();
        Assert.Equal(2, Blood(fighter1));
        Assert.Equal(0, Blood(fighter2));

        char1.currentLifePoints = 5;
        Engine.Step();
        Assert.Equal(4, Blood(fighter1));

        char1.currentLifePoints = 100;
        Engine.Step();
        Assert.Equal(0, Blood(fighter1));
    }

    [Fact]
    public void HitStarsPlayForAWholeLifePointLostAndHideAfterASecond()
    {
        Battle<BattleHitEffectControl>();
        // Life is held at 50.9 for three frames before any drop is measured.
        char1.currentLifePoints = 50.9f;
        for (int i = 0; i < 3; i++)
            Engine.Step();

        // The drop from 50.9 to 50.2 stays within 50 and shows no stars. The next drop, to 49.9,
        // does show them, and so does the later half-point drop from 100 to 99.5.
        char1.currentLifePoints = 50.2f;
        Engine.Step();
        Assert.False(Stars(fighter1));

        char1.currentLifePoints = 49.9f;
        Engine.Step();
        Assert.True(Stars(fighter1));
        Assert.False(Stars(fighter2));

        // The stars are still shown 0.6 seconds after the hit and are hidden after 1.2.
        Engine.Step(0.6f);
        Assert.True(Stars(fighter1));
        Engine.Step(0.6f);
        Assert.False(Stars(fighter1));

        char1.currentLifePoints = 100;
        Engine.Step();
        char1.currentLifePoints = 99.5f;
        Engine.Step();
        Assert.True(Stars(fighter1));
    }

    [Theory]
    [InlineData(true, 2, true)]
    [InlineData(true, 0, false)]
    [InlineData(true, -1, false)]
    [InlineData(false, 2, false)]
    public void LoadingCoverOnlyForSurvivalWithRewards(bool survival, int rewards, bool shown)
    {
        Make<MainManager>(m =>
        {
            m.survivalMode = survival;
            // A negative rewards row means a null reward list rather than an empty one. Only
            // survival mode with two rewards shows the cover.
            m.survivalReward = rewards < 0 ? null : Enumerable.Repeat("coins", rewards).ToList();
        });
        var cover = Make<LoadingBattleDisguise>(d => d.darkCover = FirstScreen.Child(null, "Cover"));
        Assert.Equal(shown, cover.darkCover.activeSelf);
    }
}
