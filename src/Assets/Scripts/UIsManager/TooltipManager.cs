/*
 * Keeps one tooltip box that follows the mouse every frame and shows localized text. The first
 * instance becomes the static Instance and survives scene loads, while later copies destroy
 * themselves. ShowTooltip treats its argument as an I2 Localization key.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class TooltipManager : MonoBehaviour
{
    public static TooltipManager Instance { get; private set; }

    public TextMeshProUGUI textComponent;
    public GameObject tooltipBox;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        tooltipBox.SetActive(false);
    }

    void Update()
    {
        // Runs even while the box is hidden, so the box is already in place when it is shown.
        tooltipBox.transform.position = Input.mousePosition;
        ChangeTooltipPivotPosition();
    }

    public void ShowTooltip(string _text)
    {
        tooltipBox.SetActive(true);
        textComponent.text = LocalizationManager.GetTranslation(_text);
    }

    public void HideTooltip()
    {
        tooltipBox.SetActive(false);
    }

    private void ChangeTooltipPivotPosition()
    {
        Vector2 mousePosition = Input.mousePosition;
        // Input.mousePosition starts at the bottom-left, so isTopHalf is true in the lower half;
        // Screen.height / 2 is integer division, so 1080 gives 540.
        bool isTopHalf = mousePosition.y < Screen.height / 2;
        bool isRightHalf = mousePosition.x > Screen.width / 2;

        RectTransform tooltipRect = tooltipBox.GetComponent<RectTransform>();

        // Pivots outside 0..1 offset the box from the cursor: y -0.2 puts it just above, y 1.3
        // just below, and x -0.2 or -0.3 shifts it to the right.
        if (isTopHalf)
        {
            if (isRightHalf)
                tooltipRect.pivot = new Vector2(0.5f, -0.2f);
            else
                tooltipRect.pivot = new Vector2(-0.2f, -0.2f);
        }
        else
        {
            tooltipRect.pivot = new Vector2(-0.3f, 1.3f);
        }
    }
}
