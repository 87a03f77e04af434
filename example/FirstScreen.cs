// The engine's part for the first screen: builds its objects with their fields set, as the scene
// file would, under an inactive root that the caller activates. The skills shop stays closed until opened.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BraroLia;
using BraroLia.Localization;
using BraroLia.LANRIDORShop.SkillsShop;

/// <summary>
/// Holds the objects the start script drives: root to activate, loadingPanel whose activeSelf its
/// loop polls, shopRoot to open, and the shop and slots it clicks and reads.
/// </summary>
public class FirstScreen
{
    public GameObject root, loadingPanel, shopRoot;
    public LANRIDORSkillsShop shop;
    public LANRIDORCharacterSlot characterSlot;
    public LANRIDORSkillSlot[] skillSlots;

    public FirstScreen(string cloudUrl)
    {
        root = Child(null, "Scene");
        // Kept inactive while fields are set, because AddComponent wakes a component only when its
        // object is active in the hierarchy; nothing here runs Awake or OnEnable until the caller
        // activates root.
        root.SetActive(false);
        // Made before the other children so that, on activation, its Awake sets the shared
        // instance before later siblings wake.
        Child(root, "Variables", typeof(LANRIDORVariables));
        var cloud = Child(root, "Cloud", typeof(LANRIDORCloud)).GetComponent<LANRIDORCloud>();
        cloud.cloudUrl = cloudUrl;
        Child(root, "GBNHZinit", typeof(GBNHZinit)).GetComponent<GBNHZinit>().urlPolicy = "https://publisher11.example/privacy-policy";
        loadingPanel = Child(root, "LoadingPanel");
        Child(root, "Loading", typeof(LANRIDORLoading)).GetComponent<LANRIDORLoading>().loadingPanel = loadingPanel;
        Child(root, "BalanceText", typeof(Text), typeof(GameTestBalance));

        shopRoot = Child(root, "SkillsShop");
        // Closed here, so the shop and its slots stay asleep when root is activated and wake only
        // when shopRoot itself is set active.
        shopRoot.SetActive(false);
        shop = shopRoot.AddComponent<LANRIDORSkillsShop>();
        shop.buttonPrev = Child(shopRoot, "Prev");
        shop.buttonNext = Child(shopRoot, "Next");
        // Set by name through Engine.Set, which also reaches non-public fields; a wrong name
        // throws MissingFieldException.
        Engine.Set(shop, "moneyText", Child(shopRoot, "Money", typeof(Text)).GetComponent<Text>());
        // The camera hangs off root, not the shop, so it is active even while the shop is closed.
        Engine.Set(shop, "camera", Child(root, "Camera", typeof(Camera)).transform);
        Engine.Set(shop, "btnNext", Child(shopRoot, "StartGame"));

        var slot = Child(shopRoot, "CharacterSlot");
        characterSlot = slot.AddComponent<LANRIDORCharacterSlot>();
        characterSlot.titleText = Localized(slot, "Title");
        characterSlot.costText = Child(slot, "Cost", typeof(Text)).GetComponent<Text>();
        characterSlot.buttonBuyItem = Child(slot, "Buy");
        characterSlot.buttonSelectItem = Child(slot, "Select");
        shop.characterSlots = new[] { characterSlot };

        skillSlots = new LANRIDORSkillSlot[3];
        for (int i = 0; i < skillSlots.Length; i++)
        {
            var go = Child(shopRoot, "SkillSlot" + i);
            var s = skillSlots[i] = go.AddComponent<LANRIDORSkillSlot>();
            s.activeLevel = new Sprite { name = "active" };
            s.availableLevel = new Sprite { name = "available" };
            s.disabledLevel = new Sprite { name = "disabled" };
            // Each slot gets four Image indicators, Level0 to Level3; the three sprites differ
            // only by name, which Shown prints.
            s.levelIndicators = Enumerable.Range(0, 4).Select(n => Child(go, "Level" + n, typeof(Image)).GetComponent<Image>()).ToArray();
            s.descriptionText = Localized(go, "Description");
            s.costObject = Child(go, "CostObject");
            // Parented under costObject, so hiding costObject hides this text too.
            s.costText = Localized(s.costObject, "Cost");
            s.buyButton = Child(go, "BuyButton");
        }
        shop.skillSlots = skillSlots;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Parenting before AddComponent makes the new components see the parent's active state, so
        // under an inactive parent they are not woken yet.
        if (parent != null)
            go.transform.SetParent(parent.transform);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    public static LANRIDORTextLocalizator Localized(GameObject parent, string name)
    {
        return Child(parent, name, typeof(Text), typeof(LANRIDORTextLocalizator)).GetComponent<LANRIDORTextLocalizator>();
    }

    /// <summary>Every shown text, with the skill slots' level sprites, one line each.</summary>
    public string Shown()
    {
        // Only texts on objects active in the hierarchy are found, so a closed shop adds no lines;
        // newlines inside a text become " | " to keep one line per text.
        var lines = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text.TrimEnd('\n').Replace("\n", " | ")).ToList();
        foreach (var s in skillSlots.Where(s => s.gameObject.activeInHierarchy))
            lines.Add(s.name + " levels: " + string.Join(" ", s.levelIndicators.Select(i => i.sprite.name)) + (s.buyButton.activeSelf ? ", can upgrade" : ""));
        lines.Add("Buy character button: " + (characterSlot.buttonBuyItem.activeInHierarchy ? "shown" : "hidden"));
        return string.Join("\n", lines);
    }
}
