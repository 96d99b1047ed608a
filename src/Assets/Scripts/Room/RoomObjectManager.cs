/*
 * Shows the player's chosen room furniture and lets a candidate item be previewed in place.
 * ChangeRoomObject reads PlayerManager.Instance.selectedObject, which holds one index per
 * category. For each category it either swaps the sprite on fixed renderers or enables one object
 * from an array of alternatives, and it restores the item's normal colour. PreviewObject does the
 * same for one category and ID supplied by PlayerManager, but dims the item instead. Both run from
 * PlayerManager events subscribed in OnEnable. ChangeRoomObject rewrites every category from the
 * saved selection, so firing the change event overwrites whatever a preview put in place.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RoomObjectManager : MonoBehaviour
{   
    /// <summary>
    /// The wall pieces take sprites from three arrays, all indexed by the same wall selection. The
    /// fourth piece reads from spriteWalls_part2, as the second piece does.
    /// </summary>
    public SpriteRenderer ObjectWall_1;
    public SpriteRenderer ObjectWall_2;
    public SpriteRenderer ObjectWall_3;
    public SpriteRenderer ObjectWall_4;
    /// <summary>
    /// Each sprite array is indexed by the stored selection or by the preview ID, so it must hold
    /// an entry for every value those can take; otherwise the assignment throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Sprite[] spriteWalls_part1;
    public Sprite[] spriteWalls_part2;
    public Sprite[] spriteWalls_part3;

    public SpriteRenderer ObjectShelf;
    public Sprite[] spriteShelfs;

    /// <summary>
    /// Object arrays hold the alternative versions of an item as separate GameObjects. After a
    /// change or a preview in that category, exactly one of them is active, chosen by index.
    /// </summary>
    public GameObject[] ObjectPot;

    public GameObject[] ObjectFireplace;

    /// <summary>
    /// The two window renderers, and likewise the two curtain renderers, always receive the same
    /// sprite, but only the first of each pair is tinted or restored.
    /// </summary>
    public SpriteRenderer ObjectWindow;
    public SpriteRenderer ObjectWindow2;
    public Sprite[] spriteWindows;

    public SpriteRenderer ObjectDesk;
    public Sprite[] spriteDesks;

    public GameObject[] ObjectCandle;

    public SpriteRenderer ObjectChair;
    public Sprite[] spriteChairs;

    public GameObject[] ObjectWorkspace;

    public SpriteRenderer ObjectCurtain;
    public SpriteRenderer ObjectCurtain2;
    public Sprite[] spriteCurtain;

    public GameObject[] ObjectLamp;

    public GameObject[] ObjectBedroomShelf;

    /// <summary>
    /// Applies the stored selection once at start, so the room matches the saved data before any
    /// change event fires.
    /// </summary>
    void Start()
    {
        ChangeRoomObject();
    }

    /// <summary>
    /// Removing before adding keeps ChangeRoomObject registered only once, even if OnEnable runs
    /// again without a matching OnDisable. The preview listener is added without that guard.
    /// </summary>
    void OnEnable()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onRoomObjectChange.RemoveListener(ChangeRoomObject);
            PlayerManager.Instance.onRoomObjectChange.AddListener(ChangeRoomObject);
            PlayerManager.Instance.onRoomObjectPreview.AddListener(PreviewObject);
        }
    }

    /// <summary>
    /// Unsubscribing on disable stops PlayerManager's events from invoking a disabled or destroyed
    /// manager.
    /// </summary>
    void OnDisable()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onRoomObjectChange.RemoveListener(ChangeRoomObject);
            PlayerManager.Instance.onRoomObjectPreview.RemoveListener(PreviewObject);
        }
    }

    /// <summary>
    /// Applies all twelve slots in a fixed order: 0 walls, 1 shelf, 2 pot, 3 fireplace, 4 window, 5
    /// desk, 6 candle, 7 chair, 8 workspace, 9 curtain, 10 lamp, 11 bedroom shelf. Every slot is
    /// read through PlayerManager.Instance, so this must not run before that instance exists.
    /// </summary>
    void ChangeRoomObject()
    {
        ObjectWall_1.sprite = spriteWalls_part1[PlayerManager.Instance.selectedObject[0]];
        ObjectWall_2.sprite = spriteWalls_part2[PlayerManager.Instance.selectedObject[0]];
        ObjectWall_3.sprite = spriteWalls_part3[PlayerManager.Instance.selectedObject[0]];
        ObjectWall_4.sprite = spriteWalls_part2[PlayerManager.Instance.selectedObject[0]];
        // The wall pieces and the desk use a PreviewRoomObjectDesk component for their colour
        // calls instead of PreviewRoomObject, so those objects must carry that component.
        ObjectWall_1.GetComponent<PreviewRoomObjectDesk>().RestoreOriginal();
        ObjectWall_2.GetComponent<PreviewRoomObjectDesk>().RestoreOriginal();
        ObjectWall_3.GetComponent<PreviewRoomObjectDesk>().RestoreOriginal();
        ObjectWall_4.GetComponent<PreviewRoomObjectDesk>().RestoreOriginal();
        ObjectShelf.sprite = spriteShelfs[PlayerManager.Instance.selectedObject[1]];
        ObjectShelf.GetComponent<PreviewRoomObject>().RestoreOriginal();
        // Disabling every alternative first and then enabling the selected one leaves a single pot
        // active. For example, selectedObject[2] = 3 turns on ObjectPot[3] only and restores its
        // colour.
        foreach (var obj in ObjectPot)
        {
            obj.SetActive(false);
        }
        ObjectPot[PlayerManager.Instance.selectedObject[2]].SetActive(true);
        // Index 0 is activated but gets no RestoreOriginal call; only indices above 0 are
        // restored. The fireplace, candle, lamp and bedroom shelf follow the same rule.
        if (PlayerManager.Instance.selectedObject[2] > 0) ObjectPot[PlayerManager.Instance.selectedObject[2]].GetComponent<PreviewRoomObject>().RestoreOriginal();
        foreach (var obj in ObjectFireplace)
        {
            obj.SetActive(false);
        }
        ObjectFireplace[PlayerManager.Instance.selectedObject[3]].SetActive(true);
        if (PlayerManager.Instance.selectedObject[3] > 0) ObjectFireplace[PlayerManager.Instance.selectedObject[3]].GetComponent<PreviewRoomObject>().RestoreOriginal();
        ObjectWindow.sprite = spriteWindows[PlayerManager.Instance.selectedObject[4]];
        ObjectWindow2.sprite = spriteWindows[PlayerManager.Instance.selectedObject[4]];
        ObjectWindow.GetComponent<PreviewRoomObject>().RestoreOriginal();
        ObjectDesk.sprite = spriteDesks[PlayerManager.Instance.selectedObject[5]];
        ObjectDesk.GetComponent<PreviewRoomObjectDesk>().RestoreOriginal();
        foreach (var obj in ObjectCandle)
        {
            obj.SetActive(false);
        }
        ObjectCandle[PlayerManager.Instance.selectedObject[6]].SetActive(true);
        if (PlayerManager.Instance.selectedObject[6] > 0) ObjectCandle[PlayerManager.Instance.selectedObject[6]].GetComponent<PreviewRoomObject>().RestoreOriginal();
        ObjectChair.sprite = spriteChairs[PlayerManager.Instance.selectedObject[7]];
        ObjectChair.GetComponent<PreviewRoomObject>().RestoreOriginal();
        foreach (var obj in ObjectWorkspace)
        {
            obj.SetActive(false);
        }
        // The workspace slot only switches which object is active; no colour is restored for it.
        ObjectWorkspace[PlayerManager.Instance.selectedObject[8]].SetActive(true);
        ObjectCurtain.sprite = spriteCurtain[PlayerManager.Instance.selectedObject[9]];
        ObjectCurtain2.sprite = spriteCurtain[PlayerManager.Instance.selectedObject[9]];
        ObjectCurtain.GetComponent<PreviewRoomObject>().RestoreOriginal();
        foreach (var obj in ObjectLamp)
        {
            obj.SetActive(false);
        }
        ObjectLamp[PlayerManager.Instance.selectedObject[10]].SetActive(true);
        if (PlayerManager.Instance.selectedObject[10] > 0) ObjectLamp[PlayerManager.Instance.selectedObject[10]].GetComponent<PreviewRoomObject>().RestoreOriginal();
        foreach (var obj in ObjectBedroomShelf)
        {
            obj.SetActive(false);
        }
        ObjectBedroomShelf[PlayerManager.Instance.selectedObject[11]].SetActive(true);
        if (PlayerManager.Instance.selectedObject[11] > 0) ObjectBedroomShelf[PlayerManager.Instance.selectedObject[11]].GetComponent<PreviewRoomObject>().RestoreOriginal();
    }

    /// <summary>
    /// The category comes from GetPreviewObjectCategory and the item from GetPreviewObjectID, which
    /// is read again at each use. The stored selection is not changed, so the preview lasts until
    /// ChangeRoomObject runs. Each case returns right after handling its own category. Category 8,
    /// and any other unmatched value, leaves the room untouched.
    /// </summary>
    void PreviewObject()
    {
        switch (PlayerManager.Instance.GetPreviewObjectCategory())
        {
            case 0:
                ObjectWall_1.sprite = spriteWalls_part1[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWall_1.GetComponent<PreviewRoomObjectDesk>().SetPreviewMode();
                ObjectWall_2.sprite = spriteWalls_part2[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWall_2.GetComponent<PreviewRoomObjectDesk>().SetPreviewMode();
                ObjectWall_3.sprite = spriteWalls_part3[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWall_3.GetComponent<PreviewRoomObjectDesk>().SetPreviewMode();
                ObjectWall_4.sprite = spriteWalls_part2[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWall_4.GetComponent<PreviewRoomObjectDesk>().SetPreviewMode();
                return;
            case 1:
                ObjectShelf.sprite = spriteShelfs[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectShelf.GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 2:
                foreach (var obj in ObjectPot)
                {
                    obj.SetActive(false);
                }
                // Unlike ChangeRoomObject, this tints the previewed object even when its index is
                // 0, so every entry in the array needs a PreviewRoomObject component.
                ObjectPot[PlayerManager.Instance.GetPreviewObjectID()].SetActive(true);
                ObjectPot[PlayerManager.Instance.GetPreviewObjectID()].GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 3:
                foreach (var obj in ObjectFireplace)
                {
                    obj.SetActive(false);
                }
                ObjectFireplace[PlayerManager.Instance.GetPreviewObjectID()].SetActive(true);
                ObjectFireplace[PlayerManager.Instance.GetPreviewObjectID()].GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 4:
                ObjectWindow.sprite = spriteWindows[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWindow2.sprite = spriteWindows[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectWindow.GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 5:
                ObjectDesk.sprite = spriteDesks[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectDesk.GetComponent<PreviewRoomObjectDesk>().SetPreviewMode();
                return;
            case 6:
                foreach (var obj in ObjectCandle)
                {
                    obj.SetActive(false);
                }
                ObjectCandle[PlayerManager.Instance.GetPreviewObjectID()].SetActive(true);
                ObjectCandle[PlayerManager.Instance.GetPreviewObjectID()].GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 7:
                ObjectChair.sprite = spriteChairs[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectChair.GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 9:
                ObjectCurtain.sprite = spriteCurtain[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectCurtain2.sprite = spriteCurtain[PlayerManager.Instance.GetPreviewObjectID()];
                ObjectCurtain.GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 10:
                foreach (var obj in ObjectLamp)
                {
                    obj.SetActive(false);
                }
                ObjectLamp[PlayerManager.Instance.GetPreviewObjectID()].SetActive(true);
                ObjectLamp[PlayerManager.Instance.GetPreviewObjectID()].GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
            case 11:
                foreach (var obj in ObjectBedroomShelf)
                {
                    obj.SetActive(false);
                }
                ObjectBedroomShelf[PlayerManager.Instance.GetPreviewObjectID()].SetActive(true);
                ObjectBedroomShelf[PlayerManager.Instance.GetPreviewObjectID()].GetComponent<PreviewRoomObject>().SetPreviewMode();
                return;
        }
    }
}
