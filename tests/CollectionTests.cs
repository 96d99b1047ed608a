using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CollectionTests : GameTest
{
    // Job 13: an outfit bought with enough coins is worn, Ithya's sprite and animation change, saved
    [Fact]
    public void OutfitBoughtAndWorn()
    {
        Managers();
        UI_OutfitPanel panel = null;
        IthyaOutfit ithya = null;
        Animator animator = null;
        Host.Build(() =>
        {
            panel = UI<UI_OutfitPanel>("OutfitPanel");
            panel.outfitData.Outfits = new List<Outfit>
            {
                new Outfit { outfitName = "OUTFIT.0" }, new Outfit { outfitName = "OUTFIT.1", outfitPrice = 5 }, new Outfit { outfitName = "OUTFIT.2", outfitPrice = 50 }
            };
            panel.UI_outfitButtonPrefab = ButtonPrefab<UI_OutfitButton>("OutfitButton");
            panel.PanelPurchase = Wire(Game.New("PurchasePanel").AddComponent<UI_PurchasePanel>(), "objectPanel");
            panel.PanelPurchase.outfitPanel = panel;
            panel.PanelPurchase.gameObject.SetActive(false);
            ithya = Game.New("Ithya").AddComponent<IthyaOutfit>();
            ithya.gameObject.AddComponent<SpriteRenderer>();
            ithya.Outfits = new[] { Game.Art<Sprite>("ithya0"), Game.Art<Sprite>("ithya1"), Game.Art<Sprite>("ithya2") };
            GameObject studying = Game.New("IthyaStudying");
            animator = studying.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            var animated = studying.AddComponent<IthyaOutfitWithAnimation>();
            animated.spriteRenderer = studying.AddComponent<SpriteRenderer>();
            animated.AnimationClipPath = new[] { "Ithya/study0", "Ithya/study1", "Ithya/study2" };
        });
        Host.Step();
        UI_OutfitButton Outfit(int i) { return panel.objectContainer.GetChild(i).GetComponent<UI_OutfitButton>(); }
        Assert.True(Outfit(0).SelectedImage.activeSelf);

        Outfit(1).GetComponent<Button>().onClick.Invoke();
        Assert.True(panel.PanelPurchase.gameObject.activeSelf);
        panel.PanelPurchase.OnClickConfirm();
        Assert.True(panel.PanelPurchase.textNotEnoughCoins.activeSelf);
        Assert.Equal(0, Player.GetCurrentOutfit());

        Player.ReceiveCoins(10);
        panel.PanelPurchase.OnClickConfirm();

        Assert.False(panel.PanelPurchase.gameObject.activeSelf);
        Assert.Equal(1, Player.GetCurrentOutfit());
        Assert.Equal(8, Player.GetPlayerCoins());
        Assert.Equal("ithya1", ithya.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("study1", ((AnimatorOverrideController)animator.runtimeAnimatorController)["ithya_study_animV7"].name);
        Assert.True(Outfit(1).SelectedImage.activeSelf);
        Assert.False(Outfit(1).priceDisplay.activeSelf);

        Outfit(0).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, Player.GetCurrentOutfit());
        Relaunch();
        Assert.True(Player.outfitList[1]);
        Assert.Equal(0, Player.GetCurrentOutfit());
    }

    // The elementals panel with its data and button prefab (a CameraManager must be in the scene)
    private static UI_ElementalsPanel ElementalsPanel(params Elemental[] elementals)
    {
        UI_ElementalsPanel panel = UI<UI_ElementalsPanel>("ElementalsPanel");
        panel.elementalData.Elementals = new List<Elemental>(elementals);
        panel.UI_elementalButtonPrefab = ButtonPrefab<UI_ElementalButton>("ElementalButton");
        return panel;
    }

    // Job 14: a click on an elemental finds it (+250 XP, saved); the panel shows it; the room shows the selected one
    [Fact]
    public void ElementalFoundSelectedAndHidden()
    {
        Managers();
        Elemental_inGame found = null, other = null;
        UI_ElementalsPanel panel = null;
        Elemental_inRoom inRoom = null;
        Elemental_inGame Elemental(int id, Vector3 position)
        {
            var elemental = Game.New("Elemental" + id).AddComponent<Elemental_inGame>();
            elemental.ElementalId = id;
            elemental.gameObject.layer = 8;
            Host.SetField(elemental, "clickableLayerMask", (LayerMask)(1 << 8));
            elemental.gameObject.AddComponent<BoxCollider2D>();
            elemental.transform.position = position;
            return elemental;
        }
        Host.Build(() =>
        {
            RoomCamera();
            other = Elemental(2, new Vector3(-2f, -1f, 0f));
            found = Elemental(1, new Vector3(2f, 1f, 0f));
            panel = ElementalsPanel(new Elemental { elementalName = "Pebble" }, new Elemental { elementalName = "Ember", elementalDescription = "A warm spark" }, new Elemental { elementalName = "Drop" });
            GameObject room = Game.New("ElementalInRoom");
            room.AddComponent<Animator>();
            room.AddComponent<SpriteRenderer>();
            inRoom = room.AddComponent<Elemental_inRoom>();
        });
        Host.Step();
        int xp = Player.GetPlayerXP();

        // world (2, 1) through the camera at the origin: 216 pixels a world unit off the screen's centre
        Input.SetMousePosition(new Vector3(960 + 216, 540 + 108, 0));
        Input.SetMouseButton(0, true);
        Host.Step();
        Host.Run(1.1f);

        Assert.True(found == null);
        Assert.True(other != null && !Player.ElementalIsOwned(2)); // only the clicked one is found
        // 50 + 250 XP: level 1 -> 2 (100), 2 -> 3 (150), 50 left
        Assert.Equal(xp + 250 - 100 - 150, Player.GetPlayerXP());
        Assert.Equal(3, Player.GetPlayerLevel());
        Assert.True(ES3.Load<bool[]>("elementalList", "SaveFile.es3")[1]);
        UI_ElementalButton button = panel.objectContainer.GetChild(1).GetComponent<UI_ElementalButton>();
        Assert.Equal("Ember", button.textName.text);

        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("A warm spark", panel.elementalDescription.text);
        Assert.True(button.SelectedImage.activeSelf);
        Assert.Equal(1, ES3.Load<int>("selectedElemental", "SaveFile.es3"));
        Assert.Equal(1, inRoom.ElementalId);
        Assert.True(inRoom.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("anim_elemental_1", ((AnimatorOverrideController)inRoom.GetComponent<Animator>().runtimeAnimatorController)["anim_elemental_inRoom"].name);

        panel.ButtonHideElemental();
        Assert.False(inRoom.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(-1, ES3.Load<int>("selectedElemental", "SaveFile.es3"));
    }

    // An elemental not found yet shows as unknown and its button selects nothing
    [Fact]
    public void UnfoundElementalIsNotSelectable()
    {
        Managers();
        UI_ElementalsPanel panel = null;
        Host.Build(() =>
        {
            RoomCamera();
            panel = ElementalsPanel(new Elemental { elementalName = "Pebble" }, new Elemental { elementalName = "Ember" });
        });
        Host.Run(0.1f);
        UI_ElementalButton button = panel.objectContainer.GetChild(1).GetComponent<UI_ElementalButton>();
        Assert.Equal("???", button.textName.text);
        Assert.Equal("???", panel.elementalName.text);

        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, Player.selectedElemental);
        Assert.Equal("???", panel.elementalName.text);
    }

    // Job 15: visiting a scene unlocks its lore, shows the new icon, the panel shows it; the map tooltip opens its lore
    [Fact]
    public void VisitUnlocksLore()
    {
        Managers();
        UI_LorePanel panel = null;
        UI_LorePanelButton bookButton = null;
        Map_Tooltip tooltip = null;
        Host.Build(() =>
        {
            GameObject canvas = Game.New("Canvas");
            Object.DontDestroyOnLoad(canvas);
            panel = UI<UI_LorePanel>("LorePanel", canvas.transform);
            panel.loreData = Player.loreData;
            panel.UI_loreButtonPrefab = ButtonPrefab<UI_LoreButton>("LoreButton");
            bookButton = UI<UI_LorePanelButton>("LoreBook", canvas.transform);
            bookButton.newIcon.SetActive(false);
            tooltip = UI<Map_Tooltip>("MapRiver", canvas.transform);
            tooltip.tooltipTitle = "SCENE.NAME.02";
            tooltip.loreDescription = "The river spirits";
            Wire(tooltip.LorePanel).gameObject.SetActive(false);
        });
        Host.Step();
        UI_LoreButton riverLore = panel.objectContainer.GetChild(0).GetComponent<UI_LoreButton>();
        Assert.False(Player.LoreIsUnlocked(0));

        SceneTransitionManager.Instance.LoadNewScene(2);
        Host.Run(2f);

        Assert.Equal("Scene_River_01", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Player.LoreIsUnlocked(0));
        Assert.False(Player.LoreIsUnlocked(1));
        Assert.True(bookButton.newIcon.activeSelf);
        Assert.Equal("The river spirits", riverLore.textName.text);
        bookButton.OnPointerClick(new PointerEventData());
        Assert.False(bookButton.newIcon.activeSelf);
        panel.objectContainer.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("The river spirits", panel.loreTitle.text);

        Assert.Equal("River", tooltip.textDisplay.text);
        tooltip.OnPointerEnter(new PointerEventData());
        Assert.True(tooltip.ObjectTooltip.activeSelf);
        tooltip.gameObject.SendMessage("OnMouseDown");
        Assert.True(tooltip.LorePanel.gameObject.activeSelf);
        Assert.Equal("The river spirits", tooltip.LorePanel.loreContent.text);
    }
}
