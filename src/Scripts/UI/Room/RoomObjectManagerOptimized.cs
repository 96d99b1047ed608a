/*
 * Keeps the room's furniture in step with the player's choices stored in PlayerManager, across
 * twelve sections indexed 0 to 11 in selectedObject. Each section either swaps sprites on fixed
 * SpriteRenderers or replaces a prefab instance loaded from Resources, using a path prefix with
 * the numeric ID appended. ChangeRoomObject applies the saved selection and calls RestoreOriginal
 * to return each piece to its normal look. PreviewObject shows one candidate for one category and
 * puts it in preview mode. Both methods share the current*ID and current* fields: a preview
 * overwrites them with the previewed ID, so the next ChangeRoomObject sees a mismatch and reloads
 * the saved choice, which is how a preview is undone.
 */
using UnityEngine;

public class RoomObjectManagerOptimized : MonoBehaviour
{
    public Sprite emptySprite;
    /// <summary>
    /// Parent for the pot, fireplace and bedroom shelf instances; LayerFG below is the parent for
    /// the candle, workspace and lamp instances.
    /// </summary>
    public GameObject LayerRoom;
    public GameObject LayerFG;

    /// <summary>
    /// Wall_1 and Wall_3 take the wallPart1 and wallPart3 sprites, while Wall_2 and Wall_4 are both
    /// given the same wallPart2 sprite.
    /// </summary>
    [Header("Wall")]
    public SpriteRenderer ObjectWall_1;
    public SpriteRenderer ObjectWall_2;
    public SpriteRenderer ObjectWall_3;
    public SpriteRenderer ObjectWall_4;
    /// <summary>
    /// ID of the wall sprites now shown, which can be a previewed ID rather than the saved one; it
    /// starts at 0, which ChangeRoomObject treats as needing a load.
    /// </summary>
    private int currentWallID;

    [Header("Shelf")]
    public SpriteRenderer ObjectShelf;
    private int currentShelfID;

    /// <summary>
    /// Clone of the pot prefab, destroyed and rebuilt when the ID changes; once destroyed it
    /// compares equal to null, which forces a rebuild on the next ChangeRoomObject.
    /// </summary>
    private GameObject currentPot;
    private int currentPotID;
    private GameObject currentFireplace;
    private int currentFireplaceID;

    [Header("Window")]
    public SpriteRenderer ObjectWindow1;
    public SpriteRenderer ObjectWindow2;
    private int currentWindowID;

    [Header("Desk")]
    public SpriteRenderer ObjectDesk;
    private int currentDeskID;
    private GameObject currentCandle;
    private int currentCandleID;

    [Header("Chair")]
    public SpriteRenderer ObjectChair;
    private int currentChairID;
    private GameObject currentWorkspace;
    private int currentWorkspaceID;

    [Header("Curtain")]
    public SpriteRenderer ObjectCurtain1;
    public SpriteRenderer ObjectCurtain2;
    private int currentCurtainID;

    [Header("Lamp")]
    private GameObject currentLamp;
    private int currentLampID;

    [Header("Bedroom Shelf")]
    private GameObject currentBedroomShelf;
    private int currentBedroomShelfID;

    /// <summary>
    /// Resource path prefixes with the section's ID appended, e.g. shelfPath with ID 3 loads
    /// Furniture/shelf_3; an absent resource makes Resources.Load return null.
    /// </summary>
    string wallPart1_Path = "Furniture/wallPart1_";
    string wallPart2_Path = "Furniture/wallPart2_";
    string wallPart3_Path = "Furniture/wallPart3_";
    string shelfPath = "Furniture/shelf_";
    string potPath = "Furniture/pot_";
    string fireplacePath = "Furniture/fireplace_";
    string windowPath = "Furniture/window_";
    string deskPath = "Furniture/desk_";
    string candlePath = "Furniture/desk_candle_";
    string chairPath = "Furniture/chair_";
    string workspacePath = "Furniture/workspace_";
    string curtainPath = "Furniture/curtain_";
    string lampPath = "Furniture/room_lamp_";
    string bedroomShelfPath = "Furniture/bedroom_shelf_";

    private void Start()
    {
        // OnEnable runs before this but only subscribes, so the saved selection is first drawn
        // here unless onRoomObjectChange fires earlier.
        ChangeRoomObject();
    }

    private void OnEnable()
    {
        // If the singleton does not exist yet when this component is enabled, no listeners are
        // attached and only the call in Start updates the room.
        if (PlayerManager.Instance != null)
        {
            //Remove first to prevent multiple Listener
            PlayerManager.Instance.onRoomObjectChange.RemoveListener(ChangeRoomObject);
            PlayerManager.Instance.onRoomObjectChange.AddListener(ChangeRoomObject);

            PlayerManager.Instance.onRoomObjectPreview.AddListener(PreviewObject);


        }
    }

    private void OnDisable()
    {
        // Both listeners are removed so a disabled manager no longer reacts to selection or
        // preview events.
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onRoomObjectChange.RemoveListener(ChangeRoomObject);

            PlayerManager.Instance.onRoomObjectPreview.RemoveListener(PreviewObject);
        }
    }

    /// <summary>
    /// Walks sections 0 to 11 in order, comparing each current*ID with
    /// PlayerManager.Instance.selectedObject[Section]. Only a mismatch, or a missing instance for
    /// prefab sections, reloads assets; every section except the workspace then calls
    /// RestoreOriginal to drop preview styling. selectedObject must hold at least 12 entries.
    /// </summary>
    void ChangeRoomObject()
    {
        //Wall
        int Section = 0;
        {
            Section = 0;

            // The extra currentWallID == 0 test makes the first call load, since the field starts
            // at 0, and makes ID 0 reload on every call.
            if (currentWallID != PlayerManager.Instance.selectedObject[Section] || currentWallID == 0)
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentWallID = spriteID;

                Sprite obj01 = Resources.Load<Sprite>(wallPart1_Path + spriteID.ToString());
                ObjectWall_1.sprite = obj01;

                Sprite obj02 = Resources.Load<Sprite>(wallPart2_Path + spriteID.ToString());
                // Wall_2 and Wall_4 share the same wallPart2 sprite.
                ObjectWall_2.sprite = obj02;
                ObjectWall_4.sprite = obj02;

                Sprite obj03 = Resources.Load<Sprite>(wallPart3_Path + spriteID.ToString());
                ObjectWall_3.sprite = obj03;
            }

            // This runs even when nothing was reloaded, so a preview of the same ID as the saved
            // one still loses its preview look.
            ObjectWall_1.GetComponent<PreviewRoomObjectDesk>()?.RestoreOriginal();
            ObjectWall_2.GetComponent<PreviewRoomObjectDesk>()?.RestoreOriginal();
            ObjectWall_3.GetComponent<PreviewRoomObjectDesk>()?.RestoreOriginal();
            ObjectWall_4.GetComponent<PreviewRoomObjectDesk>()?.RestoreOriginal();
        }

        //Shelf
        Section = 1;
        {
            // ID 0 means no shelf. This check comes before the comparison because a preview
            // enables the renderer even for ID 0; with currentShelfID already 0, the block below
            // would then be skipped and the shelf would stay visible.
            if (currentShelfID == 0)
            {
                ObjectShelf.enabled = false;
            }

            if (currentShelfID != PlayerManager.Instance.selectedObject[Section])
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentShelfID = spriteID;

                // Example: with currentShelfID 0 and selection 3, the shelf is first hidden above,
                // then re-enabled here with Furniture/shelf_3; with selection 0 it just stays
                // hidden.
                if (spriteID == 0)
                {
                    ObjectShelf.enabled = false;
                }
                else
                {
                    ObjectShelf.enabled = true;

                    Sprite obj01 = Resources.Load<Sprite>(shelfPath + spriteID.ToString());
                    ObjectShelf.sprite = obj01;
                }
            }

            ObjectShelf.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
        }

        //Pot
        Section = 2;
        {
            // Rebuilds when the ID differs or the instance is gone, whether it was never made,
            // failed to load, or was destroyed by a preview.
            if (currentPotID != PlayerManager.Instance.selectedObject[Section] || currentPot == null)
            {
                if (currentPot != null)
                    Destroy(currentPot);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                // A negative ID loads nothing, but the old pot has already been destroyed, so the
                // section ends up empty.
                if (spriteID >= 0)
                {
                    GameObject potPrefab = Resources.Load<GameObject>(potPath + spriteID.ToString());
                    // When the prefab is missing, currentPotID and currentPot are left unset for
                    // the new ID, so this block runs again on the next call and retries the load.
                    if (potPrefab != null)
                    {
                        currentPot = Instantiate(potPrefab);

                        // Setting the position before parenting with worldPositionStays false
                        // makes the prefab's stored position the offset inside LayerRoom rather
                        // than a world position.
                        currentPot.transform.position = potPrefab.transform.position;
                        currentPot.transform.SetParent(LayerRoom.transform, false);

                        currentPotID = spriteID;
                        Debug.Log("New Pot, ID: " + spriteID);
                    }
                }

            }

            if (currentPot != null)
            {
                // Clears preview styling on the instance, whether it was rebuilt just now or kept
                // from before.
                currentPot.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            }
        }

        //Firepalce
        Section = 3;
        {
            // Same rebuild rule as the pot, including the retry on a missing prefab; fireplace
            // instances also go under LayerRoom.
            if (currentFireplaceID != PlayerManager.Instance.selectedObject[Section] || currentFireplace == null)
            {
                if (currentFireplace != null)
                    Destroy(currentFireplace);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                if (spriteID >= 0)
                {
                    GameObject fireplacePrefab = Resources.Load<GameObject>(fireplacePath + spriteID.ToString());
                    if (fireplacePrefab != null)
                    {
                        currentFireplace = Instantiate(fireplacePrefab);

                        currentFireplace.transform.position = fireplacePrefab.transform.position;
                        currentFireplace.transform.SetParent(LayerRoom.transform, false);

                        currentFireplaceID = spriteID;
                        Debug.Log("New Fireplace, ID: " + spriteID);
                    }
                }

            }

            if (currentFireplace != null)
            {
                currentFireplace.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            }
        }

        //Window
        Section = 4;
        {
            // Same hide-on-0 pattern as the shelf, applied to both window renderers, which are
            // always given one shared sprite.
            if (currentWindowID == 0)
            {
                ObjectWindow1.enabled = false;
                ObjectWindow2.enabled = false;

            }

            if (currentWindowID != PlayerManager.Instance.selectedObject[Section])
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentWindowID = spriteID;

                if (spriteID == 0)
                {
                    ObjectWindow1.enabled = false;
                    ObjectWindow2.enabled = false;

                }
                else
                {
                    ObjectWindow1.enabled = true;
                    ObjectWindow2.enabled = true;

                    Sprite obj = Resources.Load<Sprite>(windowPath + spriteID.ToString());
                    ObjectWindow1.sprite = obj;
                    ObjectWindow2.sprite = obj;


                }

            }

            ObjectWindow1.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            ObjectWindow2.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
        }

        //Desk
        Section = 5;
        {
            // There is no zero case here: ID 0 loads Furniture/desk_0, and if that resource is
            // absent the desk is left with no sprite.
            if (currentDeskID != PlayerManager.Instance.selectedObject[Section])
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentDeskID = spriteID;

                Sprite obj = Resources.Load<Sprite>(deskPath + spriteID.ToString());
                ObjectDesk.sprite = obj;
            }

            // The desk uses PreviewRoomObjectDesk, like the walls; the other sprite sections use
            // PreviewRoomObject.
            ObjectDesk.GetComponent<PreviewRoomObjectDesk>()?.RestoreOriginal();
        }

        //Candle
        Section = 6;
        {
            // Same rebuild rule as the pot, but candle instances are parented to LayerFG.
            if (currentCandleID != PlayerManager.Instance.selectedObject[Section] || currentCandle == null)
            {
                if (currentCandle != null)
                    Destroy(currentCandle);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                if (spriteID >= 0)
                {
                    GameObject candlePrefab = Resources.Load<GameObject>(candlePath + spriteID.ToString());
                    if (candlePrefab != null)
                    {
                        currentCandle = Instantiate(candlePrefab);

                        currentCandle.transform.position = candlePrefab.transform.position;
                        currentCandle.transform.SetParent(LayerFG.transform, false);

                        currentCandleID = spriteID;
                        Debug.Log("New candle, ID: " + spriteID);
                    }
                }

            }

            if (currentCandle != null)
            {
                currentCandle.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            }
        }

        //Chair
        Section = 7;
        {
            // Like the desk, the chair has no zero case and simply loads chair_ plus the ID.
            if (currentChairID != PlayerManager.Instance.selectedObject[Section])
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentChairID = spriteID;

                Sprite obj = Resources.Load<Sprite>(chairPath + spriteID.ToString());
                ObjectChair.sprite = obj;


            }
            ObjectChair.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
        }

        //Workspace
        Section = 8;
        {
            // Rebuilt like the pot under LayerFG, but no RestoreOriginal follows, and
            // PreviewObject leaves category 8 alone, so this class never puts the workspace in
            // preview mode.
            if (currentWorkspaceID != PlayerManager.Instance.selectedObject[Section] || currentWorkspace == null)
            {
                if (currentWorkspace != null)
                    Destroy(currentWorkspace);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                if (spriteID >= 0)
                {
                    GameObject workspacePrefab = Resources.Load<GameObject>(workspacePath + spriteID.ToString());
                    if (workspacePrefab != null)
                    {
                        currentWorkspace = Instantiate(workspacePrefab);

                        currentWorkspace.transform.position = workspacePrefab.transform.position;
                        currentWorkspace.transform.SetParent(LayerFG.transform, false);

                        currentWorkspaceID = spriteID;
                        Debug.Log("New workspace, ID: " + spriteID);
                    }
                }

            }
        }

        //Curtain
        Section = 9;
        {
            // Same hide-on-0 pattern as the window, with both curtain renderers sharing one
            // sprite.
            if (currentCurtainID == 0)
            {
                ObjectCurtain1.enabled = false;
                ObjectCurtain2.enabled = false;

            }

            if (currentCurtainID != PlayerManager.Instance.selectedObject[Section])
            {
                int spriteID = PlayerManager.Instance.selectedObject[Section];
                currentCurtainID = spriteID;

                if (spriteID == 0)
                {
                    ObjectCurtain1.enabled = false;
                    ObjectCurtain2.enabled = false;

                }
                else
                {
                    ObjectCurtain1.enabled = true;
                    ObjectCurtain2.enabled = true;

                    Sprite obj = Resources.Load<Sprite>(curtainPath + spriteID.ToString());
                    ObjectCurtain1.sprite = obj;
                    ObjectCurtain2.sprite = obj;
                }
            }

            ObjectCurtain1.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            ObjectCurtain2.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
        }

        //Lamp
        Section = 10;
        {
            // Same rebuild rule as the pot, with lamp instances parented to LayerFG.
            if (currentLampID != PlayerManager.Instance.selectedObject[Section] || currentLamp == null)
            {
                if (currentLamp != null)
                    Destroy(currentLamp);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                if (spriteID >= 0)
                {
                    GameObject lampPrefab = Resources.Load<GameObject>(lampPath + spriteID.ToString());
                    if (lampPrefab != null)
                    {
                        currentLamp = Instantiate(lampPrefab);

                        currentLamp.transform.position = lampPrefab.transform.position;
                        currentLamp.transform.SetParent(LayerFG.transform, false);

                        currentLampID = spriteID;
                        Debug.Log("New lamp, ID: " + spriteID);
                    }
                }
            }

            if (currentLamp != null)
            {
                currentLamp.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            }
        }

        //BedroomShelf
        Section = 11;
        {
            // Same rebuild rule as the pot, with bedroom shelf instances parented to LayerRoom.
            if (currentBedroomShelfID != PlayerManager.Instance.selectedObject[Section] || currentBedroomShelf == null)
            {
                if (currentBedroomShelf != null)
                    Destroy(currentBedroomShelf);

                int spriteID = PlayerManager.Instance.selectedObject[Section];

                if (spriteID >= 0)
                {
                    GameObject bedroomShelfPrefab = Resources.Load<GameObject>(bedroomShelfPath + spriteID.ToString());
                    if (bedroomShelfPrefab != null)
                    {
                        currentBedroomShelf = Instantiate(bedroomShelfPrefab);

                        currentBedroomShelf.transform.position = bedroomShelfPrefab.transform.position;
                        currentBedroomShelf.transform.SetParent(LayerRoom.transform, false);

                        currentBedroomShelfID = spriteID;
                        Debug.Log("New bedroom shelf, ID: " + spriteID);
                    }
                }
            }

            if (currentBedroomShelf != null)
            {
                currentBedroomShelf.GetComponent<PreviewRoomObject>()?.RestoreOriginal();
            }
        }
    }

    /// <summary>
    /// Shows one candidate item for the category from GetPreviewObjectCategory, using the ID from
    /// GetPreviewObjectID, and writes that ID into the matching current*ID field. Example: with
    /// saved wall 2, previewing 5 sets currentWallID to 5; the next ChangeRoomObject sees 5 != 2,
    /// reloads the wall 2 sprites and restores them. Categories outside 0 to 11 match no case and
    /// change nothing.
    /// </summary>
    void PreviewObject()
    {
        int ObjectCategory = PlayerManager.Instance.GetPreviewObjectCategory();

        switch (ObjectCategory)
        {
            case 0: // Wall
                int wallID = PlayerManager.Instance.GetPreviewObjectID();

                Sprite obj01 = Resources.Load<Sprite>(wallPart1_Path + wallID.ToString());
                ObjectWall_1.sprite = obj01;
                // Each wall renderer is switched to preview mode right after its sprite is
                // swapped, in the same pairing as ChangeRoomObject.
                ObjectWall_1.GetComponent<PreviewRoomObjectDesk>()?.SetPreviewMode();

                Sprite obj02 = Resources.Load<Sprite>(wallPart2_Path + wallID.ToString());
                ObjectWall_2.sprite = obj02;
                ObjectWall_2.GetComponent<PreviewRoomObjectDesk>()?.SetPreviewMode();

                ObjectWall_4.sprite = obj02;
                ObjectWall_4.GetComponent<PreviewRoomObjectDesk>()?.SetPreviewMode();

                Sprite obj03 = Resources.Load<Sprite>(wallPart3_Path + wallID.ToString());
                ObjectWall_3.sprite = obj03;
                ObjectWall_3.GetComponent<PreviewRoomObjectDesk>()?.SetPreviewMode();

                currentWallID = wallID;

                break;

            case 1: // Shelf
                int shelfID = PlayerManager.Instance.GetPreviewObjectID();

                // The renderer is enabled even for ID 0; ChangeRoomObject hides it again because
                // currentShelfID is then 0.
                ObjectShelf.enabled = true;
                Sprite obj1 = Resources.Load<Sprite>(shelfPath + shelfID.ToString());
                ObjectShelf.sprite = obj1;
                ObjectShelf.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                currentShelfID = shelfID;
                break;

            case 2: // Pot
                // The installed pot is destroyed before the preview is known to load. If potID is
                // negative or the prefab is missing, the section stays empty until
                // ChangeRoomObject rebuilds it, since the destroyed reference then compares equal
                // to null.
                if (currentPot != null)
                    Destroy(currentPot);

                int potID = PlayerManager.Instance.GetPreviewObjectID();

                if (potID >= 0)
                {
                    GameObject potPrefab = Resources.Load<GameObject>(potPath + potID.ToString());
                    if (potPrefab != null)
                    {
                        currentPot = Instantiate(potPrefab);

                        // No position is set here; Instantiate already places the clone at the
                        // prefab's position, which becomes the local offset under LayerRoom, as in
                        // ChangeRoomObject.
                        currentPot.transform.SetParent(LayerRoom.transform, false);

                        currentPot.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                        // Because the previewed ID is recorded, ChangeRoomObject rebuilds the pot
                        // only when the saved ID differs; if it matches, the preview instance is
                        // kept and just restored.
                        currentPotID = potID;
                    }
                }

                break;

            case 3: // Fireplace
                // Same destroy-then-load steps as the pot preview, so a failed load leaves no
                // fireplace until the next ChangeRoomObject.
                if (currentFireplace != null)
                    Destroy(currentFireplace);

                int fireplaceID = PlayerManager.Instance.GetPreviewObjectID();

                if (fireplaceID >= 0)
                {
                    GameObject fireplacePrefab = Resources.Load<GameObject>(fireplacePath + fireplaceID.ToString());
                    if (fireplacePrefab != null)
                    {
                        currentFireplace = Instantiate(fireplacePrefab);
                        currentFireplace.transform.SetParent(LayerRoom.transform, false);
                        currentFireplace.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                        currentFireplaceID = fireplaceID;
                    }
                }
                break;

            case 4: // Window
                int windowID = PlayerManager.Instance.GetPreviewObjectID();

                // Both windows are shown even for ID 0; ChangeRoomObject hides them again because
                // currentWindowID is then 0.
                ObjectWindow1.enabled = true;
                ObjectWindow2.enabled = true;

                Sprite obj2 = Resources.Load<Sprite>(windowPath + windowID.ToString());
                ObjectWindow1.sprite = obj2;
                ObjectWindow2.sprite = obj2;

                ObjectWindow1.GetComponent<PreviewRoomObject>()?.SetPreviewMode();
                ObjectWindow2.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                currentWindowID = windowID;
                break;

            case 5: // Desk
                int deskID = PlayerManager.Instance.GetPreviewObjectID();

                Sprite obj3 = Resources.Load<Sprite>(deskPath + deskID.ToString());
                ObjectDesk.sprite = obj3;
                // The desk is switched through PreviewRoomObjectDesk, matching the RestoreOriginal
                // call in ChangeRoomObject.
                ObjectDesk.GetComponent<PreviewRoomObjectDesk>()?.SetPreviewMode();

                currentDeskID = deskID;
                break;

            case 6: // Candle      
                // Same destroy-then-load steps as the pot preview, with the candle parented to
                // LayerFG.
                if (currentCandle != null)
                    Destroy(currentCandle);

                int candleID = PlayerManager.Instance.GetPreviewObjectID();

                if (candleID >= 0)
                {
                    GameObject candlePrefab = Resources.Load<GameObject>(candlePath + candleID.ToString());
                    if (candlePrefab != null)
                    {
                        currentCandle = Instantiate(candlePrefab);
                        currentCandle.transform.SetParent(LayerFG.transform, false);
                        currentCandle.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                        currentCandleID = candleID;
                    }
                }
                break;

            case 7: // Chair                
                int chairID = PlayerManager.Instance.GetPreviewObjectID();

                // The chair sprite is swapped in place; the renderer keeps its enabled state.
                Sprite obj4 = Resources.Load<Sprite>(chairPath + chairID.ToString());
                ObjectChair.sprite = obj4;
                ObjectChair.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                currentChairID = chairID;
                break;

            case 8: // Workspace
                // Category 8 (workspace) changes nothing, neither the scene nor
                // currentWorkspaceID.
                break;

            case 9: // Curtain
                int curtainID = PlayerManager.Instance.GetPreviewObjectID();

                // Like the window preview, both curtains are enabled even for ID 0, and
                // ChangeRoomObject hides them again.
                ObjectCurtain1.enabled = true;
                ObjectCurtain2.enabled = true;

                Sprite obj5 = Resources.Load<Sprite>(curtainPath + curtainID.ToString());
                ObjectCurtain1.sprite = obj5;
                ObjectCurtain2.sprite = obj5;

                ObjectCurtain1.GetComponent<PreviewRoomObject>()?.SetPreviewMode();
                ObjectCurtain2.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                currentCurtainID = curtainID;
                break;

            case 10: // Lamp
                // Same destroy-then-load steps as the pot preview, with the lamp parented to
                // LayerFG.
                if (currentLamp != null)
                    Destroy(currentLamp);

                int lampID = PlayerManager.Instance.GetPreviewObjectID();

                if (lampID >= 0)
                {
                    GameObject lampPrefab = Resources.Load<GameObject>(lampPath + lampID.ToString());
                    if (lampPrefab != null)
                    {
                        currentLamp = Instantiate(lampPrefab);
                        currentLamp.transform.SetParent(LayerFG.transform, false);
                        currentLamp.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                        currentLampID = lampID;
                    }
                }
                break;

            case 11: // Bedroom shelf
                // Same destroy-then-load steps as the pot preview, with the bedroom shelf parented
                // to LayerRoom.
                if (currentBedroomShelf != null)
                    Destroy(currentBedroomShelf);

                int bedroomShelfID = PlayerManager.Instance.GetPreviewObjectID();

                if (bedroomShelfID >= 0)
                {
                    GameObject bedroomShelfPrefab = Resources.Load<GameObject>(bedroomShelfPath + bedroomShelfID.ToString());
                    if (bedroomShelfPrefab != null)
                    {
                        currentBedroomShelf = Instantiate(bedroomShelfPrefab);
                        currentBedroomShelf.transform.SetParent(LayerRoom.transform, false);
                        currentBedroomShelf.GetComponent<PreviewRoomObject>()?.SetPreviewMode();

                        currentBedroomShelfID = bedroomShelfID;
                    }
                }
                break;
        }

    }
}
