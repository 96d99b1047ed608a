/*
 * Lets the player cap the frame rate from a dropdown or turn on VSync with a toggle, keeping both
 * in step with values stored through PlayerManager. OnEnable fills the dropdown once, loads the
 * saved FPS and VSync state into the controls, and wires both controls to ApplySettings.
 * ApplySettings pushes the choice to QualitySettings and Application.targetFrameRate, then saves
 * it back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FrameRateSetting : MonoBehaviour
{
    public TMP_Dropdown fpsDropdown;
    public Toggle vSyncToggle;

    /// <summary>
    /// Dropdown index i maps to fpsOptions[i]; for example, index 2 is 60 FPS.
    /// </summary>
    private readonly int[] fpsOptions = { 15, 30, 60, 120, 144 };

    private void OnEnable() {
        // Add options to dropdown
        if (fpsDropdown.options.Count == 0) {
            fpsDropdown.ClearOptions();
            foreach (int fps in fpsOptions) {
                fpsDropdown.options.Add(new TMP_Dropdown.OptionData(fps + " FPS"));
            }
        }

        // Read PlayerPrefs
        int savedFPS = PlayerManager.Instance.GetTargetFPS();
        bool savedVSync = PlayerManager.Instance.GetvSyncOn();
        Debug.Log("FPS saved value: " + savedFPS);

        // Update UI
        int fpsIndex = Array.IndexOf(fpsOptions, savedFPS);
        // A saved value not in the list makes IndexOf return -1 and falls back to index 1, which
        // is 30 FPS.
        fpsDropdown.value = fpsIndex >= 0 ? fpsIndex : 1;
        Debug.Log("FPS deopdown value: " + fpsDropdown.value);
        fpsDropdown.RefreshShownValue();

        vSyncToggle.isOn = savedVSync;

        fpsDropdown.interactable = !savedVSync;

        // Event Listeners
        fpsDropdown.onValueChanged.RemoveAllListeners();
        vSyncToggle.onValueChanged.RemoveAllListeners();

        // Listeners are removed before adding, so repeated enables leave one handler per control.
        fpsDropdown.onValueChanged.AddListener(_ => ApplySettings());
        vSyncToggle.onValueChanged.AddListener(_ => ApplySettings());
    }

    private void ApplySettings() {
        bool isVSyncOn = vSyncToggle.isOn;
        int selectedFPS = fpsOptions[fpsDropdown.value];

        if (isVSyncOn) {
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = -1; // Reset Target FPS for VSync
        } else {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = selectedFPS;
        }
        fpsDropdown.interactable = !isVSyncOn;

        // The dropdown's FPS is saved even with VSync on, so it comes back when VSync is turned
        // off.
        PlayerManager.Instance.SetTargetFPS(selectedFPS, isVSyncOn);
    }
}
