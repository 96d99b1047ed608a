using UnityEngine;
using UnityEngine.EventSystems;

public class InteractiveCursor : MonoBehaviour
{
    [Header("Cursor Textures")]
    public Texture2D defaultCursor; // Default arrow cursor
    public Texture2D interactiveCursor; // Hand or magnifier cursor for interactive zones
    public Vector2 cursorHotspot = Vector2.zero; // Adjust if needed

    void Start() {
        Cursor.SetCursor(defaultCursor, cursorHotspot, CursorMode.Auto);
        Cursor.visible = true;
    }

    void Update() {
        CheckInteractiveZone();
    }

    void CheckInteractiveZone() {
        // Check for a collider at the mouse position
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D hit = Physics2D.OverlapPoint(mousePos);

        // If hovering over an interactive zone
        if (hit != null && hit.CompareTag("InteractiveZone"))
        {   
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                SetCursor(interactiveCursor);
            }
            else
            {
                SetCursor(defaultCursor);
            }

            
        }
        else
        {
            SetCursor(defaultCursor);
        }
    }

    void SetCursor(Texture2D cursorTexture) {
        Cursor.SetCursor(cursorTexture, cursorHotspot, CursorMode.Auto);
    }
}
