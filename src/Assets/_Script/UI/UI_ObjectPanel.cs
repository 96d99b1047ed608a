/*
 * Shows the room objects of one category as a grid of buttons, rebuilt from the collectible
 * library each time a category button is clicked. Changing category sets the room object type and
 * moves the room camera. Clicking an item either opens the purchase panel with a room preview when
 * the item is locked, or selects it and reports it to the player manager. The camera drag is
 * fetched from the player manager on enable and used by the category switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ObjectPanel : MonoBehaviour
{
    /// <summary>
    /// Set by ChangeCategory and sent with the chosen index in SelectFurniture.
    /// </summary>
    private RoomObject roomObjectType;

    public UI_PurchasePanel PanelPurchase;

    public Transform objectContainer;
    public CollectibleLibrary library;
    public GameObject UI_ObjectPrefab;
    public Button[] buttonCategory;

    /// <summary>
    /// An item's index here equals its index in the category's library list and the id passed by
    /// its click listener.
    /// </summary>
    private List<UI_Object> Objects = new List<UI_Object>();

    private CameraDrag cameraDrag;

    private int currentCategory;

    private void Start()
    {
        for (int i = 0; i < buttonCategory.Length; i++)
        {
            // Copy the loop variable so each listener keeps its own index rather than the final
            // value of i.
            int buttonIndex = i;
            buttonCategory[i].onClick.AddListener(() => OnClickCategory(buttonIndex));
        }
        // Needs cameraDrag to be set already; Unity calls OnEnable before Start, which does that.
        ChangeCategory(0);
    }

    private void OnEnable()
    {
        cameraDrag = PlayerManager.Instance.GetRoomCamera();
    }

    private void OnDisable()
    {
        cameraDrag = null;
    }

    private void OnButtonClick(int buttonIndex)
    {
        // Locked items open the purchase panel and a room preview instead of being selected.
        if (Objects[buttonIndex].GetIsLocked())
        {
            PanelPurchase.gameObject.SetActive(true);
            PanelPurchase.SetDisplay(Objects[buttonIndex], buttonIndex);
            PlayerManager.Instance.PreviewRoomObject(currentCategory, buttonIndex);
        }
        else
        {
            AudioManager.Instance.PlayUISound("wood");
            SelectFurniture(buttonIndex);
        }
    }

    public void SelectFurniture(int _id)
    {
        // Clear every highlight first so only the clicked item stays selected.
        foreach (UI_Object obj in Objects)
        {
            obj.UnselectObject();
        }
        Objects[_id].SelectObject();
        PlayerManager.Instance.SetRoomObject(_id, roomObjectType);
    }

    private void OnClickCategory(int buttonIndex)
    {
        // Old items must go first, because ChangeCategory appends to Objects but reads Objects[i]
        // from index 0, so stale entries would be set up instead.
        DeleteObjects();
        ChangeCategory(buttonIndex);
    }

    private void ChangeCategory(int categoryID)
    {
        currentCategory = categoryID;
        // An index outside 0 to 11 leaves the previous type and camera position in place.
        switch (categoryID)
        {
            case 0: roomObjectType = RoomObject.wall;cameraDrag.CameraGoMid(); break;
            case 1: roomObjectType = RoomObject.shelf; cameraDrag.CameraGoMid(); break;
            case 2: roomObjectType = RoomObject.plant; cameraDrag.CameraGoLeft(); break;
            case 3: roomObjectType = RoomObject.fireplace; cameraDrag.CameraGoRight(); break;
            case 4: roomObjectType = RoomObject.window; cameraDrag.CameraGoLeft(); break;
            case 5: roomObjectType = RoomObject.desk; cameraDrag.CameraGoMid(); break;
            case 6: roomObjectType = RoomObject.candle; cameraDrag.CameraGoMid(); break;
            case 7: roomObjectType = RoomObject.chair; cameraDrag.CameraGoMid(); break;
            case 8: roomObjectType = RoomObject.workspace; cameraDrag.CameraGoMid(); break;
            case 9: roomObjectType = RoomObject.curtain; cameraDrag.CameraGoLeft(); break;
            case 10: roomObjectType = RoomObject.lamp; cameraDrag.CameraGoLeft(); break;
            case 11: roomObjectType = RoomObject.bedroomShelf; cameraDrag.CameraGoBedroomShelf(); break;
        }

        foreach (Button button in buttonCategory)
        {
            button.gameObject.GetComponent<UI_ObjectCategory>().UnselectCategory();
        }
        buttonCategory[categoryID].gameObject.GetComponent<UI_ObjectCategory>().SelectCategory();
        PanelPurchase.gameObject.SetActive(false);

        // For example, a library category with 5 objects builds items 0 to 4.
        int count = library.Category[categoryID].ObjectsList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject objectPanel = Instantiate(UI_ObjectPrefab, objectContainer);
            Objects.Add(objectPanel.GetComponent<UI_Object>());
            Objects[i].SetUpObject(library.Category[categoryID].ObjectsList[i]);

            // Highlight the item whose index the player manager holds as selected for this
            // category.
            if (i == PlayerManager.Instance.selectedObject[categoryID])
            {
                Objects[i].SelectObject();
            }

            int buttonIndex = i;
            Objects[i].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(buttonIndex));
        }
    }

    private void DeleteObjects()
    {
        foreach (UI_Object obj in Objects)
        {
            Destroy(obj.gameObject);
        }
        Objects.Clear();
    }

    private void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
