/*
 * Tests the furniture shop against the room it decorates. ShopScene builds the managers, the room,
 * the furniture panel with its purchase panel, and twelve categories, each holding a piece i_0
 * with no price set and a piece i_1 priced 5. Clicking a category and stepping a frame fills the
 * item list. Clicking an item either previews it in the room and opens the purchase panel, or
 * selects it outright; confirm, cancel and the coin count decide what stays. Relaunch followed by
 * ShopScene rebuilds the scene from the save, so checks after it read the reloaded state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Set by every ShopScene call, so after Relaunch they point at the rebuilt objects.
    /// </summary>
    private RoomObjectManagerOptimized room;
    private UI_ObjectPanel shop;

    private void ShopScene()
    {
        Host.Build(() =>
        {
            // Managers are created inside the build here, unlike the tests that call Managers()
            // before building.
            Game.Managers();
            RoomCamera();
            room = UI<RoomObjectManagerOptimized>("Room");
            // Only the shelf and the second window get PreviewRoomObject; these are the two
            // renderers whose preview tint the tests check.
            room.ObjectShelf.gameObject.AddComponent<PreviewRoomObject>();
            room.ObjectWindow2.gameObject.AddComponent<PreviewRoomObject>();
            shop = Wire(Game.New("FurniturePanel").AddComponent<UI_ObjectPanel>(), "PanelPurchase");
            shop.PanelPurchase = Wire(Game.New("PurchasePanel", shop.transform).AddComponent<UI_PurchasePanel>(), "outfitPanel");
            shop.PanelPurchase.objectPanel = shop;
            shop.UI_ObjectPrefab = ButtonPrefab<UI_Object>("ObjectButton");
            shop.buttonCategory = new Button[12];
            shop.library.Category = new List<CollectibleCategory>();
            for (int i = 0; i < 12; i++)
            {
                shop.buttonCategory[i] = Button<UI_ObjectCategory>("Category" + i);
                // The first piece of each category has no price set and the second costs 5, more
                // than the 3 coins the player starts with here.
                shop.library.Category.Add(new CollectibleCategory { ObjectsList = new List<Collectible> { new Collectible { objectID = i + "_0" }, new Collectible { objectID = i + "_1", objectPrice = 5 } } });
            }
        });
        Host.Step();
    }

    // The pieces standing in the room's layers, by prefab name
    private static List<string> Pieces(params GameObject[] layers)
    {
        // Collects the names of each layer's direct children, in layer order, with (Clone)
        // removed, so pot_0(Clone) compares as pot_0.
        var pieces = new List<string>();
        foreach (GameObject layer in layers) foreach (Transform piece in layer.transform) pieces.Add(piece.name.Replace("(Clone)", ""));
        return pieces;
    }

    /// <summary>
    /// Items are the children of objectContainer in list order, so index 1 is the piece priced 5.
    /// </summary>
    private UI_Object Item(int i) { return shop.objectContainer.GetChild(i).GetComponent<UI_Object>(); }

    // Job 12: a locked piece is previewed and offered, refused without coins, bought with them, shown and saved
    [Fact]
    public void FurnitureBoughtShownAndSaved()
    {
        ShopScene();
        // the saved pieces of ID 0 are in the room from the start
        List<string> pieces = Pieces(room.LayerRoom, room.LayerFG);
        foreach (string piece in new[] { "pot_0", "fireplace_0", "desk_candle_0", "room_lamp_0", "bedroom_shelf_0" }) Assert.Contains(piece, pieces);
        // The frame step lets the category fill its item buttons before one is clicked.
        shop.buttonCategory[1].onClick.Invoke();
        Host.Step();
        Item(1).GetComponent<Button>().onClick.Invoke();

        Assert.True(shop.PanelPurchase.gameObject.activeSelf);
        Assert.Equal("5", shop.PanelPurchase.textPrice.text);
        Assert.Equal("shelf_1", room.ObjectShelf.sprite.name);
        // A preview shows the piece in grey at 0.6 alpha until it is bought.
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f, 0.6f), room.ObjectShelf.color);

        // With 3 coins the 5-coin piece is refused: the warning shows, noMoney plays and the coins
        // stay at 3. After receiving 10, the same confirm leaves 13 - 5 = 8.
        shop.PanelPurchase.OnClickConfirm();
        Assert.True(shop.PanelPurchase.textNotEnoughCoins.activeSelf);
        Assert.Equal("noMoney", Playing("UISource"));
        Assert.Equal(3, Player.GetPlayerCoins());

        Player.ReceiveCoins(10);
        shop.PanelPurchase.OnClickConfirm();

        Assert.False(shop.PanelPurchase.gameObject.activeSelf);
        Assert.Equal(8, Player.GetPlayerCoins());
        Assert.True(room.ObjectShelf.enabled);
        Assert.Equal("shelf_1", room.ObjectShelf.sprite.name);
        // Once bought, the piece turns white and only its item shows as selected.
        Assert.Equal(Color.white, room.ObjectShelf.color);
        Assert.True(Item(1).SelectedImage.activeSelf);
        Assert.False(Item(0).SelectedImage.activeSelf);

        Relaunch();
        ShopScene();
        // After the reload, category 1 still selects index 1 and that item no longer reports
        // itself locked.
        Assert.Equal(1, Player.selectedObject[1]);
        Assert.True(room.ObjectShelf.enabled);
        shop.buttonCategory[1].onClick.Invoke();
        Host.Step();
        Assert.False(Item(1).GetIsLocked());
    }

    // Cancelling a purchase puts the room back; an owned piece is chosen without the purchase panel
    [Fact]
    public void CancelRestoresRoomAndOwnedPieceIsChosen()
    {
        ShopScene();
        shop.buttonCategory[2].onClick.Invoke();
        Host.Step();
        Item(1).GetComponent<Button>().onClick.Invoke();
        // Cancelling a preview in category 2 keeps selection 0 there; after a frame the room layer
        // holds pot_0 and no pot_1.
        shop.PanelPurchase.OnClickCancel();
        Host.Step();
        Assert.Equal(0, Player.selectedObject[2]);
        List<string> pieces = Pieces(room.LayerRoom);
        Assert.Contains("pot_0", pieces);
        Assert.DoesNotContain("pot_1", pieces);

        shop.buttonCategory[0].onClick.Invoke();
        Host.Step();
        // A piece with no price skips the purchase panel, plays the wood clip and applies its wall
        // sprite at once.
        Item(0).GetComponent<Button>().onClick.Invoke();
        Assert.False(shop.PanelPurchase.gameObject.activeSelf);
        Assert.Equal("wood", Playing("UISource"));
        Assert.Equal("wallPart1_0", room.ObjectWall_1.sprite.name);

        // both windows are previewed
        Player.PreviewRoomObject(4, 1);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f, 0.6f), room.ObjectWindow2.color);
    }

    // The older room manager shows the selected pieces from its sprite lists and previews one
    [Fact]
    public void RoomObjectManagerShowsSelection()
    {
        RoomObjectManager manager = null;
        Host.Build(() =>
        {
            Game.Managers();
            manager = UI<RoomObjectManager>("Room");
            // Wall and desk renderers take PreviewRoomObjectDesk, every other renderer
            // PreviewRoomObject.
            foreach (SpriteRenderer r in manager.GetComponentsInChildren<SpriteRenderer>())
            {
                if (r.name.StartsWith("ObjectWall") || r.name == "ObjectDesk") r.gameObject.AddComponent<PreviewRoomObjectDesk>();
                else r.gameObject.AddComponent<PreviewRoomObject>();
            }
            foreach (string list in new[] { "spriteWalls_part1", "spriteWalls_part2", "spriteWalls_part3", "spriteShelfs", "spriteWindows", "spriteDesks", "spriteChairs", "spriteCurtain" })
                Host.SetField(manager, list, new[] { Game.Art<Sprite>(list + "0"), Game.Art<Sprite>(list + "1") });
            foreach (string list in new[] { "ObjectPot", "ObjectFireplace", "ObjectCandle", "ObjectWorkspace", "ObjectLamp", "ObjectBedroomShelf" })
            {
                var objects = new GameObject[2];
                // Each object-list slot is a child with its own renderer and preview component;
                // previews switch these objects on and off rather than swapping sprites.
                for (int i = 0; i < 2; i++) { objects[i] = Game.New(list + i, manager.transform); objects[i].AddComponent<SpriteRenderer>(); objects[i].AddComponent<PreviewRoomObject>(); }
                Host.SetField(manager, list, objects);
            }
        });
        Host.Step();

        Player.SetRoomObject(1, RoomObject.chair);
        Assert.Equal("spriteChairs1", manager.ObjectChair.sprite.name);
        // Previewing index 1 of category 3 activates fireplace 1 and hides fireplace 0, and
        // closing the preview restores 0. Categories 4 and 9 instead change the sprite of the
        // second window and the second curtain.
        Player.PreviewRoomObject(3, 1);
        Assert.True(manager.ObjectFireplace[1].activeSelf);
        Assert.False(manager.ObjectFireplace[0].activeSelf);
        Player.PreviewObjectClose();
        Assert.True(manager.ObjectFireplace[0].activeSelf);
        Player.PreviewRoomObject(4, 1);
        Assert.Equal("spriteWindows1", manager.ObjectWindow2.sprite.name);
        Player.PreviewRoomObject(9, 1);
        Assert.Equal("spriteCurtain1", manager.ObjectCurtain2.sprite.name);
    }
}
