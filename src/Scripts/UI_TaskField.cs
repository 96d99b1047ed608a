/*
 * Drives one task row: an input field holds its text, and a toggle, once turned on, locks the row
 * and reports the completion to PlayerManager. The owning UI_TaskPanel must be set through
 * SetTaskPanel right after instantiation, since Backspace deletion, Enter submission and
 * reordering all call back into it. Dragging by the handle lifts the row to the hierarchy root and
 * leaves a placeholder of the same height in its parent. On release the row takes the
 * placeholder's slot, and the panel saves the new order.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class UI_TaskField : MonoBehaviour
{
    public TMP_InputField inputField;
    public GameObject taskCompleteUI;
    public Toggle isCompleteToggle;
    /// <summary>
    /// Set by SetTaskPanel; stays null until then.
    /// </summary>
    UI_TaskPanel taskPanelParent;
    public string ACHIEVEMENT_NAME;

    //Drag related variables
    private Transform originalParent;
    private int originalIndex;
    private CanvasGroup canvasGroup;
    private RectTransform rectTransform;
    private Vector2 originalPosition;
    private Vector2 pointerOffset;

    [SerializeField] private GameObject placeholderPrefab;
    private GameObject placeholder;
    private LayoutElement placeholderLayout;

    //Delete empty tasks
    private bool wasEmptyLastFrame = false;

    //dragging by the handle
    public RectTransform dragHandle;     // assign in Inspector
    /// <summary>
    /// Adding this to the pointer's local position in OnDrag keeps the handle, not the point where
    /// the press landed, under the pointer.
    /// </summary>
    private Vector2 dragOffset;     // offset between handle and pivot



    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Added at runtime so OnBeginDrag and OnEndDrag can switch raycast blocking.
        canvasGroup = gameObject.AddComponent<CanvasGroup>();
    }

    /// <summary>
    /// The toggle listener is added in Start rather than Awake. During loading, SetTaskComplete
    /// runs right after Instantiate and sets isOn before the listener exists, so loaded completed
    /// tasks are not reported again.
    /// </summary>
    void Start()
    {
        if (isCompleteToggle != null)
        {
            isCompleteToggle.onValueChanged.AddListener(OnToggleChanged);
        }
    }
    void Update()
    {
        if (inputField.isFocused)
        {
            bool isEmpty = string.IsNullOrWhiteSpace(inputField.text);

            // Backspace removes the task only if the text was blank on this frame and on the
            // previous focused frame. Losing focus clears the flag, so a freshly focused empty
            // task needs one focused frame first.
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                if (isEmpty && wasEmptyLastFrame) 
                {
                    taskPanelParent.RemoveFromList(this);
                    Destroy(this.gameObject);
                }
            }

            wasEmptyLastFrame = isEmpty;
        }
        else
        {
            wasEmptyLastFrame = false;
        }
    }


    void OnDestroy()
    {
        if (isCompleteToggle != null)
        {
            isCompleteToggle.onValueChanged.RemoveListener(OnToggleChanged);
        }
    }

    void OnEnable()
    {
        inputField.onEndEdit.AddListener(OnInputFieldSubmit);
    }
    void OnDisable()
    {
        inputField.onEndEdit.RemoveListener(OnInputFieldSubmit);
    }

    /// <summary>
    /// onEndEdit also fires when focus is lost, so the Enter key check limits new-task creation to
    /// a submit with non-blank text.
    /// </summary>
    void OnInputFieldSubmit(string text)
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                taskPanelParent.ButtonCreateTask();
            }
        }
    }

    public void ActivateTask()
    {
        inputField.Select();
    }

    /// <summary>
    /// Fires on every change of isOn after Start, unchecking included, and reports each change to
    /// PlayerManager before updating the row.
    /// </summary>
    private void OnToggleChanged(bool isOn)
    {
        PlayerManager.Instance.TaskComplete();
        TaskComplete();
    }

    public void OnClickCloseTask()
    {
        taskPanelParent.RemoveFromList(this);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// When checked, the row is locked, so the toggle cannot be cleared from the UI. The text and
    /// the current time go to PlayerManager.SaveCompletedTask, and the achievement is unlocked only
    /// if it is not already held.
    /// </summary>
    public void TaskComplete()
    {
        if (isCompleteToggle.isOn)
        {
            taskCompleteUI.SetActive(true);
            inputField.interactable = false;
            isCompleteToggle.interactable = false;

            PlayerManager.Instance.SaveCompletedTask(inputField.text, DateTime.Now);

            // Unlock the achievement for finishing a task for the first time
            if (!PlayerManager.Instance.IsAchievementUnlocked(ACHIEVEMENT_NAME))
            {
                PlayerManager.Instance.UnlockAchievement(ACHIEVEMENT_NAME);
            }
        }
        else
        {
            taskCompleteUI.SetActive(false);
        }
    }

    public string GetTaskText()
    {
        return inputField.text;
    }
    public void SetTaskPanel(UI_TaskPanel newTaskPanel)
    {
        taskPanelParent = newTaskPanel;
    }
    public void SetTextTask(string txt)
    {
        inputField.text = txt;
    }
    public bool GetTaskComplete()
    {
        return isCompleteToggle.isOn;
    }

    /// <summary>
    /// Only ever turns the toggle on; passing false leaves its current state unchanged.
    /// </summary>
    public void SetTaskComplete(bool complete)
    {
        if (complete)
        {
            isCompleteToggle.isOn = true;
        }
        
    }

    // drag and drop task functions

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The placeholder keeps the row's slot and height, so the layout does not close the gap
        // while the row is lifted to the root, outside the layout group. Raycasts are turned off
        // so pointer events reach what lies beneath the row.
        originalParent = transform.parent;
        originalIndex = transform.GetSiblingIndex();

        placeholder = new GameObject("Placeholder");
        placeholder.transform.SetParent(originalParent);
        placeholder.transform.SetSiblingIndex(originalIndex);

        // Add a LayoutElement to match height of original task
        placeholderLayout = placeholder.AddComponent<LayoutElement>();
        LayoutElement layout = GetComponent<LayoutElement>();
        if (layout != null)
        {
            placeholderLayout.preferredHeight = layout.preferredHeight;
            placeholderLayout.flexibleHeight = 0;
        }
        else
        {
            placeholderLayout.preferredHeight = rectTransform.rect.height;
        }

        transform.SetParent(transform.root);
        canvasGroup.blocksRaycasts = false;

        // compute offset from drag handle
        Vector3 worldHandlePos = dragHandle.position;
        Vector2 localHandlePos;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            transform.parent as RectTransform,
            RectTransformUtility.WorldToScreenPoint(eventData.pressEventCamera, worldHandlePos),
            eventData.pressEventCamera,
            out localHandlePos
        );

        dragOffset = (Vector2)transform.localPosition - localHandlePos;
    }
       

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            transform.parent as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out localPoint
        );

        // keep the same offset the pointer had on the handle
        transform.localPosition = localPoint + dragOffset;

        // move the placeholder to where the task would drop
        int newIndex = originalParent.childCount;

        // Scans siblings top to bottom and stops at the first one whose world y lies below the
        // row, taking its index; if none does, the placeholder goes last. When the placeholder
        // sits before that slot, its own removal shifts indices down, hence the decrement. For
        // example, with A, placeholder, B, C and the row between B and C, C at index 3 yields 2,
        // giving A, B, placeholder, C.
        for (int i = 0; i < originalParent.childCount; i++)
        {
            if (originalParent.GetChild(i) == placeholder.transform)
                continue;

            if (transform.position.y > originalParent.GetChild(i).position.y)
            {
                newIndex = i;

                if (placeholder.transform.GetSiblingIndex() < newIndex)
                    newIndex--;

                break;
            }
        }

        placeholder.transform.SetSiblingIndex(newIndex);
    }



    public void OnEndDrag(PointerEventData eventData)
    {
        // Reparent back first
        transform.SetParent(originalParent);

        // Then set position using placeholder's index
        transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());

        // The placeholder's index was read before this call. The destroyed object lingers until
        // the end of the frame but has no UI_TaskField, so UpdateTaskOrderAndSave skips it.
        Destroy(placeholder);
        canvasGroup.blocksRaycasts = true;

        // Save new order
        if (taskPanelParent != null)
        {
            taskPanelParent.UpdateTaskOrderAndSave();
        }
    }

    /// <summary>
    /// Returns the scale factor of the nearest parent canvas, or 1 when there is no canvas above
    /// this object.
    /// </summary>
    float GetCanvasScale()
    {
        Canvas canvas = GetComponentInParent<Canvas>();
        if (canvas == null) return 1f;
        return canvas.scaleFactor;
    }

    /// <summary>
    /// Returns the index of the sibling whose position is nearest the row's, skipping the row
    /// itself; with no other children it falls back to originalIndex.
    /// </summary>
    int GetClosestSiblingIndex()
    {
        float closestDistance = float.MaxValue;
        int index = originalIndex;

        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) == transform) continue;

            float distance = Vector2.Distance(rectTransform.position, transform.parent.GetChild(i).position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                index = i;
            }
        }

        return index;
    }


}
