/*
 * Checks the language picker and the localized texts. Window makes a LanguageItem prefab with an
 * Icon image and gives a LanguageWindow its content parent, flag sprites and item prefab before it
 * wakes. It then steps once so the items are built. Texts made by FirstScreen.Localized take keys
 * that join words with plus signs and may end with a %VARIABLE% read from LANRIDORVariables.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BraroLia;
using BraroLia.Localization;
using BraroLia.LANRIDORShop;

public class LocalizationTests : EngineTest
{
    LanguageWindow Window(params string[] flagNames)
    {
        var item = Prefab("LanguageItem", typeof(LanguageItem));
        item.GetComponent<LanguageItem>().icon = FirstScreen.Child(item, "Icon").AddComponent<Image>();
        var window = Make<LanguageWindow>(w =>
        {
            Engine.Set(w, "content", FirstScreen.Child(w.gameObject, "Content").transform);
            // Each flag sprite gets a name such as flag_English, which the tests match to the
            // Languages value of the item it produces.
            Engine.Set(w, "flags", flagNames.Select(n => new Sprite { name = n }).ToList());
            Engine.Set(w, "itemPrefab", item);
        });
        Engine.Step();
        return window;
    }

    static LanguageItem[] Items()
    {
        return Object.FindObjectsOfType<LanguageItem>();
    }

    [Fact]
    public void PickerMakesAnItemPerLanguageAndSwitchesEveryShownText()
    {
        LoadBalance();
        var skill = FirstScreen.Localized(null, "Skill");
        skill.TextKey = "POWER";
        var distance = FirstScreen.Localized(null, "Distance");
        distance.TextKey = "DISTANCE+%BOW_DISTANCE%";
        var window = Window("flag_English", "flag_Russian");

        var items = Items();
        Assert.Equal(new[] { Languages.English, Languages.Russian }, items.Select(i => i.language));
        Assert.Equal(new[] { "flag_English", "flag_Russian" }, items.Select(i => i.icon.sprite.name));
        Assert.All(items, i => Assert.Same(i.transform, i.icon.transform.parent));
        Assert.All(items, i => Assert.Equal("Content", i.transform.parent.name));

        // Clicking the second item switches to Russian, rewrites both texts made earlier and
        // closes the window. The bow distance of 12 comes from the balance that LoadBalance
        // loaded.
        window.OnItemClick(items[1].gameObject);
        Assert.Equal(Languages.Russian, LANRIDORLocalization.Instance.currentLanguage);
        Assert.Equal("Сила", skill.GetComponent<Text>().text);
        Assert.Equal("Дальность 12", distance.GetComponent<Text>().text);
        Assert.False(window.gameObject.activeSelf);
    }

    [Fact]
    public void LanguageWithoutAFlagGetsNoItem()
    {
        // English has no flag here and the German flag makes no item, so only the Russian item
        // remains.
        Window("flag_Russian", "flag_German");
        Assert.Equal(Languages.Russian, Items().Single().language);
    }

    [Fact]
    public void TextShowsMissingKeysAsIsAndVariablesAfterTheirWord()
    {
        var variables = FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables)).GetComponent<LANRIDORVariables>();
        variables.SetVariable("%RANGE%", 7);
        var text = FirstScreen.Localized(null, "Text");
        text.TextKey = "NO_SUCH_KEY";
        // An unknown key is shown exactly as typed.
        Assert.Equal("NO_SUCH_KEY", text.GetComponent<Text>().text);

        text.TextKey = "MELEE+DISTANCE+%RANGE%";
        Assert.Equal("Melee Distance 7", text.GetComponent<Text>().text);

        // Changing a variable does not redraw the text by itself; the UPDATE_GUI event does.
        variables.SetVariable("%RANGE%", 9);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);
        Assert.Equal("Melee Distance 9", text.GetComponent<Text>().text);
    }
}
