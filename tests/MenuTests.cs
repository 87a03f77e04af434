/*
 * Covers the menu-side components one at a time, each made through Make with its fields filled
 * before it wakes. Results are read from object activity, Text and Image contents, prefs,
 * Time.timeScale and the last URL written to the console. Several tests freeze time with
 * Time.timeScale = 0 and still expect motion, so those components run on unscaled time. LoadedSdk
 * and the loading panel test show that a GBNHZinit reports its load on the second engine step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    void LoadedSdk(string policy)
    {
        // The SDK needs two steps before its load is reported, as the loading panel test also
        // shows.
        Make<GBNHZinit>(g => g.urlPolicy = policy);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// A policy value that is a full URL is opened as is. A short value is replaced by the
    /// company's own policy page when the company is known, and opened unchanged otherwise.
    /// </summary>
    [Theory]
    [InlineData("Lanridor", "https://sdk.example/policy", "https://sdk.example/policy")]
    [InlineData("Lanridor", "short", "http://publisher11.example/privacy-policy")]
    [InlineData("Unlisted Co", "short", "short")]
    public void PolicyOpensTheSdkUrlElseTheCompanysElseTheShortValue(string company, string policy, string url)
    {
        Application.companyName = company;
        var button = Make<BtnUrl>();
        LoadedSdk(policy);
        button.OpenPolicy();
        Assert.Equal(url, LastUrl());
    }

    /// <summary>
    /// More-games opens the publisher page for a known company and an empty URL for an unlisted
    /// one. Otherwise the button opens the game's own store page by bundle id, and the form of that
    /// link depends on the company.
    /// </summary>
    [Theory]
    [InlineData("Lanridor", true, "https://play.google.com/store/apps/developer?id=Publisher11")]
    [InlineData("Unlisted", true, "")]
    [InlineData("Lanridor", false, "market://details?id=com.test.game")]
    [InlineData("ValnoNix", false, "http://www.amazon.com/gp/mas/dl/android?p=com.test.game")]
    public void GameUrlOpensThePublisherPageOrTheOwnStorePage(string company, bool isMoreGames, string url)
    {
        Application.companyName = company;
        Application.bundleIdentifier = "com.test.game";
        var button = Make<BtnUrl>(b => b.isMoreGames = isMoreGames);
        Engine.Step();
        button.OpenGameURL();
        Assert.Equal(url, LastUrl());
    }

    [Fact]
    public void YouTubeButtonOpensTheChannel()
    {
        Make<ButtonYouTube>().OpenUrlYouTube();
        Assert.Equal("https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID?sub_confirmation=1", LastUrl());
    }

    [Fact]
    public void RatingLightsStarsMailsLowScoresAndSendsHighOnesToTheStore()
    {
        // Two stars light the first two on-stars and leave the last three off-stars shown. A low
        // rating opens a mail link with the product name as subject and the rating in the body,
        // while five stars opens the store page. Disabling the object resets every star to off.
        Application.companyName = "Lanridor";
        Application.productName = "Fighter";
        Application.bundleIdentifier = "com.test.game";
        var rate = Make<RateAs>(r => { r.starsOn = Objects("On", 5); r.starsOff = Objects("Off", 5); });

        rate.RateAsButton(2);
        Assert.Equal(new[] { true, true, false, false, false }, rate.starsOn.Select(s => s.activeSelf));
        Assert.Equal(new[] { false, false, true, true, true }, rate.starsOff.Select(s => s.activeSelf));
        Assert.Equal("mailto:support@publisher11.example?subject=Fighter&body=I rate this game at 2", LastUrl());

        rate.RateAsButton(5);
        Assert.Equal("market://details?id=com.test.game", LastUrl());

        rate.gameObject.SetActive(false);
        Assert.All(rate.starsOn, s => Assert.False(s.activeSelf));
        Assert.All(rate.starsOff, s => Assert.True(s.activeSelf));
    }

    [Fact]
    public void CheatObjectsHideOnAwakeSkippingEmptySlots()
    {
        var cheats = Objects("Cheat", 2);
        // The null middle slot must be skipped without error, while both real objects are hidden
        // on awake.
        Make<CheatActivator>(c => c.cheats = new[] { cheats[0], null, cheats[1] });
        Assert.All(cheats, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void DailyRewardShowsTheDaysSprite()
    {
        // Only the first day has a sprite, and with fresh prefs the today image takes that sprite
        // after one step.
        var days = Objects("Day", 2).Select(d => d.AddComponent<Image>()).ToArray();
        days[0].sprite = new Sprite { name = "day1" };
        var reward = Make<DailyReward>(d => { d.dayImages = days; d.todayImage = FirstScreen.Child(null, "Today").AddComponent<Image>(); });
        Engine.Step();
        Assert.Same(days[0].sprite, reward.todayImage.sprite);
    }

    [Fact]
    public void LoadingPanelHidesWhenTheSdkReportsItsLoad()
    {
        // The panel is still shown after the first step and hidden after the second, when the SDK
        // reports its load.
        var loading = Make<LANRIDORLoading>(l => l.loadingPanel = FirstScreen.Child(null, "Panel"));
        Make<GBNHZinit>();
        Engine.Step();
        Assert.True(loading.loadingPanel.activeSelf);
        Engine.Step();
        Assert.False(loading.loadingPanel.activeSelf);
    }

    [Fact]
    public void LevelButtonLoadsItsLevelAndShowsLockedOrStars()
    {
        var button = Make<LevelButton>(b =>
        {
            b.gameObject.AddComponent<Image>();
            b.gameObject.AddComponent<Button>();
            b.levelNumber = 2;
            b.textLevelNumber = FirstScreen.Child(null, "Number").AddComponent<Text>();
            b.locker = FirstScreen.Child(null, "Locker").AddComponent<Image>();
            b.spriteButtonOpened = new Sprite();
            b.spriteButtonLocked = new Sprite();
            b.needInfo = FirstScreen.Child(null, "NeedInfo");
            b.buyLevel = FirstScreen.Child(null, "BuyLevel");
            b.starsBack = FirstScreen.Child(null, "StarsBack");
            b.starsOpened = Objects("Opened", 3);
            b.starsLocked = Objects("Locked", 3);
            // With these flag arrays and a stars value of -1, the need-info marker shows and the
            // buy-level marker stays hidden.
            b.needInfoFlags = new[] { false, true };
            b.buyLevelFlags = new[] { true, false };
        });

        // A stars value of -1 locks the button: the locked sprite, a disabled Button, empty number
        // text and no stars of either kind.
        button.SetStars(-1);
        Assert.True(button.needInfo.activeSelf);
        Assert.False(button.buyLevel.activeSelf);
        Assert.Same(button.spriteButtonLocked, button.GetComponent<Image>().sprite);
        Assert.False(button.GetComponent<Button>().enabled);
        Assert.Equal("", button.textLevelNumber.text);
        Assert.All(button.starsOpened.Concat(button.starsLocked), s => Assert.False(s.activeSelf));

        // A stars value of 2 shows the first two opened stars, the opened sprite and the level
        // number.
        button.SetStars(2);
        Assert.Equal(new[] { true, true, false }, button.starsOpened.Select(s => s.activeSelf));
        Assert.False(button.needInfo.activeSelf);
        Assert.Same(button.spriteButtonOpened, button.GetComponent<Image>().sprite);
        Assert.Equal("2", button.textLevelNumber.text);

        // LoadLevel saves this button's level as levelCurrent, restores time from 0 to 1 and loads
        // scene 1.
        Time.timeScale = 0;
        button.LoadLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("SceneManager.LoadScene: 1", output.ToString());
    }

    [Fact]
    public void LoadingTextCyclesOnUnscaledTimeWhilePaused()
    {
        Time.timeScale = 0;
        var text = Make<LoadingAnim>(a => { a.gameObject.AddComponent<Text>(); a.texts = new[] { "a", "b", "c" }; }).GetComponent<Text>();
        // The Select is lazy, so the six 0.3 s steps run inside string.Concat. Time is frozen, yet
        // the text goes a, b, b, c, c, a.
        var shown = Enumerable.Range(0, 6).Select(i => { Engine.Step(0.3f); return text.text; });
        Assert.Equal("abbcca", string.Concat(shown));
    }

    [Fact]
    public void ResizerScalesFromTheOriginalPositionsOnAwakeAndOnU()
    {
        var button = FirstScreen.Child(null, "Button");
        button.transform.position = new Vector3(3, 1, 0);
        // Awake moves x from 3 to 4 and leaves y alone. A later screen size change has no effect
        // on a plain step. Only the U key rescales from the stored original position, giving 3 at
        // 1024 by 768.
        Make<Resizer>(r => r.btn = new[] { button });
        Assert.Equal(4f, button.transform.position.x, 4);
        Assert.Equal(1f, button.transform.position.y);

        Screen.width = 1024;
        Screen.height = 768;
        Engine.Step();
        Assert.Equal(4f, button.transform.position.x, 4);
        Input.keyDown = KeyCode.U;
        Engine.Step();
        Assert.Equal(3f, button.transform.position.x, 4);
    }

    [Fact]
    public void ButtonsShowOnceAMenuIsActive()
    {
        var menus = Objects("Menu", 2);
        menus[0].SetActive(false);
        menus[1].SetActive(false);
        // The null menu slot is skipped. The buttons stay hidden while both menus are inactive and
        // appear on the step after one becomes active.
        var buttons = Make<ShowHide>(s => { s.menu = new[] { menus[0], null, menus[1] }; s.btns = Objects("Button", 2); }).btns;
        Engine.Step();
        Assert.All(buttons, b => Assert.False(b.activeSelf));
        menus[1].SetActive(true);
        Engine.Step();
        Assert.All(buttons, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void ArrowBobsTenUnitsAroundItsStartWhilePaused()
    {
        Time.timeScale = 0;
        var rect = (RectTransform) Make<TutorialArrow>(a => ((RectTransform) a.transform).anchoredPosition = new Vector2(5, 100)).transform;
        // The lazy Select steps the engine while Assert.Equal enumerates it, so the heights must
        // be read only once. From y 100, the three half-second steps give 107.5, 110 and 102.5,
        // and x stays at 5.
        var heights = Enumerable.Range(0, 3).Select(i => { Engine.Step(0.5f); return rect.anchoredPosition.y; });
        Assert.Equal(new[] { 107.5f, 110f, 102.5f }, heights);
        Assert.Equal(5f, rect.anchoredPosition.x);
    }
}
