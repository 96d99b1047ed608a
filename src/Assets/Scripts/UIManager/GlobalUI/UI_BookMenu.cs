/*
 * Drives a tabbed book menu in which buttonCategory and Panels are parallel arrays, so the button
 * at index i shows the panel at index i. Start wires each button and opens the first tab. A click
 * closes every panel, deselects every button and plays a page-turn sound. It then opens the chosen
 * panel and marks its button selected through UI_BookMenu_Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BookMenu : MonoBehaviour
{
    public Button[] buttonCategory;
    public GameObject[] Panels;

    void Start()
    {
        for (int i = 0; i < buttonCategory.Length; i++)
        {
            // Copying i into a local gives each lambda its own index; capturing the loop variable
            // would hand every button the final value of i.
            int buttonIndex = i;
            buttonCategory[i].onClick.AddListener(() => OnClickCategory(buttonIndex));
        }

        Panels[0].SetActive(true);
        // Every button must carry a UI_BookMenu_Button, because GetComponent returns null
        // otherwise and this call throws.
        buttonCategory[0].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
    }

    void OnClickCategory(int buttonIndex)
    {
        CloseEveryPanel();

        AudioManager.Instance.PlayUISound("pageTurn");
        // Only indexes 0 to 4 are handled, so a sixth button would leave every panel closed and no
        // tab selected.
        switch (buttonIndex)
        {
            case 0:
                Panels[0].SetActive(true);
                buttonCategory[0].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
                break;
            case 1:
                Panels[1].SetActive(true);
                buttonCategory[1].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
                break;
            case 2:
                Panels[2].SetActive(true);
                buttonCategory[2].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
                break;
            case 3:
                Panels[3].SetActive(true);
                buttonCategory[3].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
                break;
            case 4:
                Panels[4].SetActive(true);
                buttonCategory[4].gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(true);
                break;
        }
    }

    void CloseEveryPanel()
    {
        foreach (GameObject panel in Panels)
        {
            panel.SetActive(false);
        }

        foreach (Button button in buttonCategory)
        {
            button.gameObject.GetComponent<UI_BookMenu_Button>().ButtonSelected(false);
        }
    }
}
