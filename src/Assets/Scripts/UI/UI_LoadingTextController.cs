/*
 * Animates a "Loading" label by appending zero to three dots, changing every dotInterval seconds
 * while the object stays active.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class UI_LoadingTextController : MonoBehaviour
{
    public TextMeshProUGUI loadingText;
    public float dotInterval = 0.5f;

    private string baseText = "Loading";

    void Start()
    {
        StartCoroutine(AnimateLoadingDots());
    }

    IEnumerator AnimateLoadingDots()
    {
        int dotCount = 0;

        while (true)
        {
            // Counts 1, 2, 3, 0 and repeats, so the label shows one dot first.
            dotCount = (dotCount + 1) % 4;
            string dots = baseText;

            for (int i = 0; i < dotCount; i++)
            {
                dots += ".";
            }

            loadingText.text = dots;

            yield return new WaitForSeconds(dotInterval);
        }
    }
}
