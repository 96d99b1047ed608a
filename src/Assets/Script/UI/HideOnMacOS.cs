/*
 * Declares a component whose empty Start method adds no runtime behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideOnMacOS : MonoBehaviour
{
    void Start() {
    }
}
