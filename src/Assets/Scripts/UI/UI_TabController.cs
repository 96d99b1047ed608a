/*
 * Switches between tab panels, where each tab pairs a button with a panel. Clicking a tab shows
 * its panel, hides all the others and gives its button the selected sprite. The first tab is
 * opened in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_TabController : MonoBehaviour
{
    [System.Serializable]
    public class Tab
    {
        public Button button;
        public GameObject panel;
    }

    public List<Tab> tabs;
    public Sprite selectedSprite;
    public Sprite unselectedSprite;

    private int currentIndex = -1;

    void Start()
    {
        for (int i = 0; i < tabs.Count; i++)
        {
            // The loop variable is copied so each listener keeps its own index instead of sharing
            // the final value of i.
            int index = i;
            tabs[i].button.onClick.AddListener(() => OnTabClicked(index));
        }

        OnTabClicked(0); // Activate the first tab by default
    }

    void OnTabClicked(int index)
    {
        for (int i = 0; i < tabs.Count; i++)
        {
            bool isActive = (i == index);
            tabs[i].panel.SetActive(isActive);

            Image imgTab = tabs[i].button.GetComponent<Image>();
            if (imgTab != null)
            {
                imgTab.sprite = isActive ? selectedSprite : unselectedSprite;
            }
        }

        currentIndex = index;
    }
}
