using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_NoteButton : MonoBehaviour
{
    public TMP_Text buttonText;
    public GameObject imageSelected;
    public Image noteImage;
    private bool isSelected;


    void Start()
    {
    }

    public void SetSelected(bool _selected)
    {
        if (_selected) // show that button has been selected
        {
            isSelected = true;
            imageSelected.SetActive(true);
        }
        else // hide that button has been selected
        {
            isSelected = false;
            imageSelected.SetActive(false);
        }
    }
}
