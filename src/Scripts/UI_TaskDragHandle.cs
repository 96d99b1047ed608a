/*
 * Relays begin-drag, drag and end-drag events from a handle to the nearest UI_TaskField on this
 * object or its parents. That field is looked up once in Awake; if none is found, the events are
 * dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_TaskDragHandle : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private UI_TaskField taskField;

    void Awake()
    {
        taskField = GetComponentInParent<UI_TaskField>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (taskField != null)
            taskField.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (taskField != null)
            taskField.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (taskField != null)
            taskField.OnEndDrag(eventData);
    }
}
