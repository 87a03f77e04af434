/*
 * Drives the tutorial timer and the level GameManager through their public methods. Results are
 * checked in PlayerPrefs, Time.timeScale, active popups and the console lines written for scene
 * loads, sounds and opened URLs. Level builds a GameManager whose popups, three on and three off
 * stars, camera AudioListener and SDK prefab are all set before it wakes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using BraroLia;

public class LevelFlowTests : EngineTest
{
    [Fact]
    public void TutorialShowsAfterTwoSecondsPausesAndHidesOnceGotItShows()
    {
        // At 1 s the panel is hidden, and at 2 s it shows with time frozen. At 4 s HideTutorial
        // does nothing because GotIt is still hidden. At 5 s GotIt shows, and a second
        // HideTutorial closes the panel, restores time and saves the Tutorial pref as 1.
        var tutorial = Make<TutorialTimer>(t => { t.tutorialPanel = FirstScreen.Child(null, "Panel"); t.gotIt = FirstScreen.Child(null, "GotIt"); });
        Engine.Step(1f);
        Assert.False(tutorial.tutorialPanel.activeSelf);
        Engine.Step(1f);
        Assert.True(tutorial.tutorialPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Engine.Step(1f);
        Engine.Step(1f);
        tutorial.HideTutorial();
        Assert.True(tutorial.tutorialPanel.activeSelf);
        Assert.False(tutorial.gotIt.activeSelf);

        Engine.Step(1f);
        Assert.True(tutorial.gotIt.activeSelf);
        tutorial.HideTutorial();
        Assert.False(tutorial.tutorialPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
    }

    [Fact]
    public void SeenTutorialDoesNotShowAgain()
    {
        // A saved Tutorial pref of 1 keeps the panel hidden and time running through five seconds.
        PlayerPrefs.SetInt("Tutorial", 1);
        var tutorial = Make<TutorialTimer>(t => { t.tutorialPanel = FirstScreen.Child(null, "Panel"); t.gotIt = FirstScreen.Child(null, "GotIt"); });
        for (int i = 0; i < 5; i++)
            Engine.Step(1f);
        Assert.False(tutorial.tutorialPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    GameManager Level(GameObject sdkPrefab = null)
    {
        return Make<GameManager>(g =>
        {
            g.popupPause = FirstScreen.Child(null, "Pause");
            g.popupWin = FirstScreen.Child(null, "Win");
            g.popupLose = FirstScreen.Child(null, "Lose");
            g.starsEnabled = Objects("StarOn", 3);
            g.starsDisabled = Objects("StarOff", 3);
            g.cameraAudioListener = FirstScreen.Child(null, "Camera").AddComponent<AudioListener>();
            // The SDK prefab is set through Engine.Set by field name. By default it is a fresh
            // GBNHZinit prefab kept under an inactive holder.
            Engine.Set(g, "gbnhzzInitPrefab", sdkPrefab ?? Prefab("GBNHZinit", typeof(GBNHZinit)));
        });
    }

    [Theory]
    [InlineData(350, 3)]
    [InlineData(200, 2)]
    [InlineData(199, 1)]
    public void WinAddsTheScoreAndRatesOneToThreeStars(int score, int stars)
    {
        // The rows pin the star thresholds: 200 gives two stars, 199 gives one and 350 gives
        // three. The score is added to the saved 50, and the stars are saved under levelStars plus
        // the current level, here levelStars4.
        PlayerPrefs.SetInt("levelCurrent", 4);
        PlayerPrefs.SetInt("scores", 50);
        var level = Level();
        level.scoresOnCurrentLevel = score;
        level.Win();

        Assert.Equal(0f, Time.timeScale);
        Assert.True(level.popupWin.activeSelf);
        Assert.Equal(50 + score, PlayerPrefs.GetInt("scores"));
        Assert.Equal(stars, level.starsEnabled.Count(s => s.activeSelf));
        Assert.Equal(3 - stars, level.starsDisabled.Count(s => s.activeSelf));
        Assert.Equal(stars, PlayerPrefs.GetInt("levelStars4"));
    }

    [Fact]
    public void WinKeepsTheBestStars()
    {
        // With no levelCurrent pref the level is 0, and a win with scoresOnCurrentLevel left unset
        // does not lower the saved 3.
        PlayerPrefs.SetInt("levelStars0", 3);
        Level().Win();
        Assert.Equal(3, PlayerPrefs.GetInt("levelStars0"));
    }

    [Fact]
    public void PauseLoseAndSceneButtonsSetTimeAndLoadScenes()
    {
        var level = Level();
        level.ButtonPause(true);
        Assert.True(level.popupPause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        level.ButtonPause(false);
        Assert.False(level.popupPause.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        level.Lose();
        Assert.True(level.popupLose.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        level.ButtonRestart();
        Assert.Equal(1f, Time.timeScale);
        Assert.EndsWith("SceneManager.LoadScene: 1", output.ToString().Trim());
        level.ButtonMainMenu();
        Assert.EndsWith("SceneManager.LoadScene: 0", output.ToString().Trim());

        // With levelCurrent 2 and levelMax 3, the first ButtonNextLevel moves to 3 and the second
        // stays at 3. Restart and NextLevel load scene 1, and MainMenu loads scene 0.
        PlayerPrefs.SetInt("levelCurrent", 2);
        PlayerPrefs.SetInt("levelMax", 3);
        level.ButtonNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        level.ButtonNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        Assert.EndsWith("SceneManager.LoadScene: 1", output.ToString().Trim());

        FirstScreen.Child(null, "Hit", typeof(AudioSource));
        level.SoundPlay("Hit");
        Assert.Contains("AudioSource.Play: Hit", output.ToString());
        level.OpenGameUrl("https://example.org/game");
        Assert.Equal("https://example.org/game", LastUrl());
    }

    [Fact]
    public void AwakeTurnsSoundOnOnlyForOneAndCreatesTheSdkWhenTheSceneHasNone()
    {
        // Without a sound pref the listener is disabled, and a sound pref of 1 enables it. The
        // second GameManager adds no second GBNHZinit because one is already in the scene.
        Assert.False(Level().cameraAudioListener.enabled);
        Assert.Single(Object.FindObjectsOfType<GBNHZinit>());

        PlayerPrefs.SetInt("sound", 1);
        var prefab = Prefab("OtherSdk", typeof(GBNHZinit));
        Assert.True(Level(prefab).cameraAudioListener.enabled);
        Assert.Single(Object.FindObjectsOfType<GBNHZinit>());
    }
}
