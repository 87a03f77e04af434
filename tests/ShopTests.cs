/*
 * Exercises the shop on a full FirstScreen and on hand-built slots, with the balance book loaded
 * through a LANRIDORCloud and money kept in LANRIDORVariables. The constructor counts BUY and
 * NO_MONEY events, so each test can assert how many purchases went through or failed for lack of
 * money. Purchases are checked through the %MONEY% variable, the HAS and _LEVEL prefs, the slot
 * buttons and the analytics lines on the console. The last tests start a LocalCloud HTTP server on
 * a free loopback port and read the TestAds text that reports where the book data came from.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BraroLia;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;
using BraroLia.LANRIDORShop.SkillsShop;
using UnityEngine.SceneManagement;

public class ShopTests : EngineTest
{
    int bought, noMoney;

    public ShopTests()
    {
        // xUnit makes a new test class instance for each test, so both counters start at 0. The
        // listeners are added after the base constructor has run.
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, () => bought++);
        LANRIDOREventManager.AddEventListener(LANRIDOREvent.NO_MONEY, () => noMoney++);
    }

    FirstScreen OpenShop()
    {
        var screen = new FirstScreen("");
        // The screen root is activated and stepped before the shop root, and then the engine is
        // stepped again, so the shop opens on a screen that has already started.
        screen.root.SetActive(true);
        Engine.Step();
        screen.shopRoot.SetActive(true);
        Engine.Step();
        return screen;
    }

    static string Shown(Component c)
    {
        return c.GetComponent<Text>().text;
    }

    [Fact]
    public void SkillsShopShowsTheCharacterAndGoesRoundThem()
    {
        var screen = OpenShop();
        int next = 0, prev = 0;
        LANRIDORSkillsShop.OnNext = () => next++;
        LANRIDORSkillsShop.OnPrev = () => prev++;

        // Opening the shop logs a Shop analytics event with money at 0. Ronin is the first page
        // and shows two skills, leaving the third slot hidden.
        Assert.Contains("Analytics event: Shop", output.ToString());
        Assert.Equal("0", Shown(GameObject.Find("Money").transform));
        Assert.Equal("Ronin", Shown(screen.characterSlot.titleText));
        Assert.Equal("Power", Shown(screen.skillSlots[0].descriptionText));
        Assert.Equal("Speed", Shown(screen.skillSlots[1].descriptionText));
        Assert.False(screen.skillSlots[2].gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("StartGame"));

        // The cheat raises the shown money from 0 to 1000.
        screen.shop.OnCheat();
        Assert.Equal("1000", Shown(GameObject.Find("Money").transform));
        // Pages wrap: with two characters, two NextPage calls come back to Ronin, and one PrevPage
        // goes back to Ninja.
        screen.shop.NextPage();
        Assert.Equal("Ninja", Shown(screen.characterSlot.titleText));
        screen.shop.NextPage();
        Assert.Equal("Ronin", Shown(screen.characterSlot.titleText));
        screen.shop.PrevPage();
        Assert.Equal("Ninja", Shown(screen.characterSlot.titleText));

        // In scene 1, Show leaves no StartGame object. The counts of one each are read after
        // StartGame and OnClose.
        SceneManager.LoadScene(1);
        screen.shop.Show();
        Assert.Null(GameObject.Find("StartGame"));
        screen.shop.StartGame();
        screen.shop.OnClose();
        Assert.Equal(1, next);
        Assert.Equal(1, prev);
    }

    static string Levels(LANRIDORSkillSlot slot)
    {
        return string.Join(" ", slot.levelIndicators.Select(i => i.sprite.name));
    }

    [Fact]
    public void SkillSlotUpgradeSpendsMoneyAndSavesTheLevelUpToMax()
    {
        var screen = OpenShop();
        var slot = screen.skillSlots[0];
        // The indicator sprite names show three reachable levels and one disabled level, and the
        // first upgrade costs 100.
        Assert.Equal("available available available disabled", Levels(slot));
        Assert.Equal("100", Shown(slot.costText));

        // Upgrading with no money raises NO_MONEY and leaves the saved level at 0.
        slot.Upgrade();
        Assert.Equal(1, noMoney);
        Assert.Equal(0, PlayerPrefs.GetInt("RONIN_POWER_LEVEL"));

        screen.shop.OnCheat();
        // After the cheat, the upgrade costs 100 and leaves 900. At this point bought is 2, the
        // saved level is 1 and the next cost is 200.
        slot.Upgrade();
        Assert.Equal(2, bought);
        Assert.Equal(900, LANRIDORVariables.Instance.GetInt("%MONEY%"));
        Assert.Equal("900", Shown(GameObject.Find("Money").transform));
        Assert.Equal(1, PlayerPrefs.GetInt("RONIN_POWER_LEVEL"));
        Assert.Equal("active available available disabled", Levels(slot));
        Assert.Equal("200", Shown(slot.costText));
        Assert.Contains("Analytics event: Skill {POWER=1}", output.ToString());

        // Two more upgrades reach the third level, the maximum, which hides both the buy button
        // and the cost.
        slot.Upgrade();
        slot.Upgrade();
        Assert.Equal("active active active disabled", Levels(slot));
        Assert.False(slot.buyButton.activeSelf);
        Assert.False(slot.costObject.activeSelf);
    }

    [Fact]
    public void BuyingACharacterSpendsItsCostOwnsAndSelectsIt()
    {
        var screen = OpenShop();
        var slot = screen.characterSlot;
        // The Ninja page costs 500. Its buy button shows, and the skill upgrade stays hidden while
        // the character is not owned.
        screen.shop.NextPage();
        Assert.Equal("500", slot.costText.text);
        Assert.True(slot.buttonBuyItem.activeSelf);
        Assert.False(screen.skillSlots[0].buyButton.activeSelf);

        slot.BuyCharacter();
        Assert.Equal(1, noMoney);
        Assert.Equal(0, PlayerPrefs.GetInt("HAS NINJA"));

        screen.shop.OnCheat();
        // With 1000 money, the purchase leaves 500, saves HAS NINJA and selects it as
        // currentViewId 1. It hides both the buy and select buttons, and skill upgrades open.
        slot.BuyCharacter();
        Assert.Equal("500", Shown(GameObject.Find("Money").transform));
        Assert.Equal(1, PlayerPrefs.GetInt("HAS NINJA"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentViewId"));
        Assert.False(slot.buttonBuyItem.activeSelf);
        Assert.False(slot.buttonSelectItem.activeSelf);
        Assert.True(screen.skillSlots[0].buyButton.activeSelf);
        Assert.Contains("Analytics event: Buy Item {Buy Item=NINJA}", output.ToString());

        // Back on Ronin, which is owned but no longer selected, the select button shows. Selecting
        // it saves currentViewId 0.
        screen.shop.PrevPage();
        Assert.True(slot.buttonSelectItem.activeSelf);
        slot.SelectCharacter();
        Assert.False(slot.buttonSelectItem.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("currentViewId"));
    }

    static LANRIDORItemSlot ItemSlot(GameObject parent, int index)
    {
        var go = FirstScreen.Child(parent, "Item" + index);
        var slot = go.AddComponent<LANRIDORItemSlot>();
        slot.titleText = FirstScreen.Localized(go, "Title");
        slot.costText = FirstScreen.Localized(go, "Cost");
        slot.descriptionText = FirstScreen.Localized(go, "Description");
        slot.buttonBuyItem = FirstScreen.Child(go, "Buy");
        return slot;
    }

    static ItemBalance Item(string name)
    {
        // First throws when no item has that name, so a missing item fails the test at once.
        return LANRIDORShopBalance.Instance.items.First(i => i.name == name);
    }

    [Fact]
    public void ItemSlotShowsTheItemAndBuysItWithMoney()
    {
        var variables = LoadBalance();
        var bow = ItemSlot(null, 0);
        // The bow shows a cost of 200 and a description built from its distance of 12. The sword's
        // description is Melee, and its buy button is hidden.
        bow.SetItemBalance(Item("BOW"));
        Assert.Equal("Bow", Shown(bow.titleText));
        Assert.Equal("200", Shown(bow.costText));
        Assert.Equal("Distance 12", Shown(bow.descriptionText));
        var sword = ItemSlot(null, 1);
        sword.SetItemBalance(Item("SWORD"));
        Assert.Equal("Melee", Shown(sword.descriptionText));
        Assert.False(sword.buttonBuyItem.activeSelf);

        bow.BuyItem();
        Assert.Equal(1, noMoney);
        Assert.True(bow.buttonBuyItem.activeSelf);

        // SaveVariable writes the money pref, and the purchase leaves 800 stored as a float under
        // %MONEY%.
        variables.SaveVariable("%MONEY%", 1000);
        bow.BuyItem();
        Assert.Equal(1, bought);
        Assert.Equal(800f, PlayerPrefs.GetFloat("%MONEY%"));
        Assert.Equal(1, PlayerPrefs.GetInt("HAS BOW"));
        Assert.False(bow.buttonBuyItem.activeSelf);
        Assert.Contains("Analytics event: Buy Item {Buy Item=BOW}", output.ToString());
    }

    static LANRIDORItemsShop ItemsShop()
    {
        LoadBalance();
        var root = FirstScreen.Child(null, "ItemsShop");
        // The root stays inactive while the six slots are assigned, so the shop wakes with them
        // filled. One step then builds the first page.
        root.SetActive(false);
        var shop = root.AddComponent<LANRIDORItemsShop>();
        shop.buttonPrev = FirstScreen.Child(root, "Prev");
        shop.buttonNext = FirstScreen.Child(root, "Next");
        shop.items = Enumerable.Range(0, 6).Select(i => ItemSlot(root, i)).ToArray();
        root.SetActive(true);
        Engine.Step();
        return shop;
    }

    static string Window(LANRIDORItemsShop shop)
    {
        // Each active slot maps to 1, so the string shows which of the six slots the current page
        // covers.
        return string.Concat(shop.items.Select(i => i.gameObject.activeSelf ? "1" : "0"));
    }

    [Fact]
    public void ItemsShopShowsThePagesWindowWithinItsPages()
    {
        var shop = ItemsShop();
        Assert.Equal("Crossbow", Shown(shop.items[4].titleText));
        // Five items sit in six slots, three shown per page, and the fifth item is the Crossbow.
        // Page 0 gives 111000, four NextPage calls end on page 3 with 000110, and PrevPage then
        // gives page 2, 001110.
        Assert.Equal("111000", Window(shop));
        Assert.False(shop.buttonPrev.activeSelf);
        Assert.True(shop.buttonNext.activeSelf);

        for (int i = 0; i < 4; i++)
            shop.NextPage();
        Assert.Equal("000110", Window(shop));
        Assert.True(shop.buttonPrev.activeSelf);
        Assert.False(shop.buttonNext.activeSelf);

        shop.PrevPage();
        Assert.Equal("001110", Window(shop));
    }

    [Fact]
    public void ItemsShopClampsASavedPage()
    {
        // A saved page of 9 comes back as 3, the last page the previous test reached.
        PlayerPrefs.SetInt("itemsShopPageIndex", 9);
        Assert.Equal(3, ItemsShop().pageIndex);
    }

    [Fact]
    public void SkillValuesAndCostsFollowTheTableToItsEnds()
    {
        LoadBalance();
        var balance = LANRIDORShopBalance.Instance;
        // POWER values by level: -1 gives the level-0 value of 10, levels 1 to 3 give 12, 15 and
        // 20, and level 4 is past the table and gives 0. Costs are 100, 200 and 300 for levels 0
        // to 2 and 0 at level 3. Unknown skills give 0.
        Assert.Equal(new[] { 10, 10, 12, 15, 20, 0 }, new[] { -1, 0, 1, 2, 3, 4 }.Select(l => balance.GetSkillValue("POWER", l)));
        Assert.Equal(0, balance.GetSkillValue("NOPE", 1));
        Assert.Equal(new[] { 100, 200, 300, 0 }, new[] { 0, 1, 2, 3 }.Select(l => balance.GetSkillCost("POWER", l)));
        Assert.Equal(0, balance.GetSkillCost("NOPE", 0));
    }

    [Fact]
    public void BalanceBookFillsItemsAndCharacterSkills()
    {
        // A saved NINJA_POWER_LEVEL of 9 reads back as current level 3.
        PlayerPrefs.SetInt("NINJA_POWER_LEVEL", 9);
        LoadBalance();
        var balance = LANRIDORShopBalance.Instance;
        Assert.Equal("SWORD AXE BOW SPEAR CROSSBOW", string.Join(" ", balance.items.Select(i => i.name)));
        Assert.Equal(20f, Item("CROSSBOW").distance);
        Assert.False(Item("BOW").onStart);
        Assert.Equal(new[] { true, false }, balance.characters.Select(c => c.onStart));

        // RONIN SPEED has a max level of 2 and keeps its level in the RONIN_SPEED_LEVEL pref. An
        // unknown character or skill gives null.
        var speed = balance.GetCharacterSkill("RONIN", "SPEED");
        Assert.Equal(2, speed.maxLevel);
        Assert.Equal("RONIN_SPEED_LEVEL", speed.varSkillLevel);
        Assert.Equal(3, balance.GetCharacterSkill("NINJA", "POWER").currentLevel);
        Assert.Null(balance.GetCharacterSkill("NOBODY", "SPEED"));
        Assert.Null(balance.GetCharacterSkill("RONIN", "NOPE"));
    }

    [Fact]
    public void SavedMoneyIsWhatAFreshVariablesInstanceReturns()
    {
        var variables = FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables)).GetComponent<LANRIDORVariables>();
        // Only SaveVariable persists. After the instance is destroyed and Instance is null, a
        // fresh instance returns the saved 300 and 0 for the value that was only set.
        variables.SaveVariable("%MONEY%", 300);
        variables.SetVariable("%SHOWN%", 5);
        UnityEngine.Object.Destroy(variables.gameObject);
        Assert.Null(LANRIDORVariables.Instance);

        var fresh = FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables)).GetComponent<LANRIDORVariables>();
        Assert.Equal(300, fresh.GetInt("%MONEY%"));
        Assert.Equal(0, fresh.GetInt("%SHOWN%"));
    }

    [Fact]
    public void BalanceTextWaitsForTheLoadThenListsSkillsAndOwnedItems()
    {
        // The owned bow comes from this pref. One step lets the cloud load the book before the
        // text lists the skills and owned items.
        PlayerPrefs.SetInt("HAS BOW", 1);
        FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables));
        var text = FirstScreen.Child(null, "BalanceText", typeof(Text), typeof(GameTestBalance)).GetComponent<Text>();
        FirstScreen.Child(null, "Cloud", typeof(LANRIDORCloud));
        Engine.Step();
        Assert.Equal("Character: Skills:\nPOWER: 10\nSPEED: 5\nItems:\nSWORD: MELEE\nBOW: DISTANCE 12\n", text.text);
    }

    [Fact]
    public void UiEventReachesTheAnalyticsSdk()
    {
        Make<LANRIDORFlurryAdapter>().pSetEventStr("Open menu");
        Assert.Contains("Analytics event: Open menu", output.ToString());
    }

    /// <summary>A cloud on this machine that serves one book text for any id.</summary>
    sealed class LocalCloud : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// The url ends with a slash because HttpListener prefixes must.
        /// </summary>
        public readonly string url = "http://127.0.0.1:" + FreePort() + "/";

        public LocalCloud(string book)
        {
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks the worker task until a request arrives. Closing the
                        // listener makes it throw, and the catch then ends the loop.
                        var context = listener.GetContext();
                        // Disposing the writer closes the response stream, which completes the
                        // response with the whole book. The request path is ignored, so every id
                        // gets the same text.
                        using (var writer = new StreamWriter(context.Response.OutputStream))
                            writer.Write(book);
                    }
                }
                catch (Exception) { }
            });
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, which is read and then released
            // for the caller to use.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// Builds the TestAds screen with its fields set by name, points the cloud at cloudUrl with one
    /// book id, adds a GBNHZinit and steps twice. GameObject.Find only finds active objects, so the
    /// null check means the loading panel is no longer shown.
    /// </summary>
    Text Ads(string bookId, string cloudUrl)
    {
        FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables));
        var text = FirstScreen.Child(null, "CharText").AddComponent<Text>();
        var ads = Make<TestAds>(a =>
        {
            Engine.Set(a, "loadingPanel", FirstScreen.Child(null, "LoadingPanel"));
            Engine.Set(a, "charText", text);
            Engine.Set(a, "bookId", bookId);
        });
        var cloud = FirstScreen.Child(null, "Cloud", typeof(LANRIDORCloud)).GetComponent<LANRIDORCloud>();
        cloud.cloudUrl = cloudUrl;
        cloud.bookIds = new[] { bookId };
        Make<GBNHZinit>();
        Engine.Step();
        Engine.Step();
        Assert.Null(GameObject.Find("LoadingPanel"));
        return text;
    }

    [Fact]
    public void TestScreenListsTheCloudsCharacters()
    {
        // A book with two character rows is listed as numbered lines, each with the name, the age
        // in parentheses and the health in red.
        using (var cloud = new LocalCloud("[characters]\nname,age,health\nAnna,20,100\nBoris,31,80\n"))
            Assert.Equal("Загрузка данных..\nОблако доступно\nЗагружены данные из <b>облака</b>\n"
                + "0 - Anna (20) <color=red>100</color>\n1 - Boris (31) <color=red>80</color>\n"
                + "Загружены данные по Crosspromo и Youtube\n", Ads("heroes", cloud.url).text);
    }

    [Fact]
    public void TestScreenFallsBackToTheLocalBookWhenTheCloudIsDown()
    {
        // Nothing listens on the fresh port, so the cloud is unavailable and the local balance
        // book supplies RONIN and NINJA.
        var text = Ads("balance", "http://127.0.0.1:" + LocalCloud.FreePort() + "/").text;
        Assert.Contains("<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n0 - RONIN (0)", text);
        Assert.Contains("1 - NINJA (0)", text);
    }

    [Fact]
    public void TestScreenSaysWhenABookHasNoData()
    {
        using (var cloud = new LocalCloud("[characters]\nname,age,health\n"))
            Assert.Contains("Облако доступно\nДанных нет\n", Ads("heroes", cloud.url).text);
        // Engine.Reset runs between the two Ads calls, as it does before each test. With an empty
        // cloud url, the missing book reports that the file has no data.
        Engine.Reset();
        Assert.Contains("Облако недоступно</color>\nДанных в файле нет\n", Ads("missing", "").text);
    }

    [Fact]
    public void TestScreenRestartsAndRewards()
    {
        var text = Ads("missing", "");
        var ads = UnityEngine.Object.FindObjectsOfType<TestAds>().Single();
        // Restart shows the loading panel again and loads scene 0. Reward then replaces the whole
        // text with a single line.
        ads.Restart();
        Assert.NotNull(GameObject.Find("LoadingPanel"));
        Assert.EndsWith("SceneManager.LoadScene: 0", output.ToString().Trim());
        ads.Reward();
        Assert.Equal("Reward\n", text.text);
    }
}
