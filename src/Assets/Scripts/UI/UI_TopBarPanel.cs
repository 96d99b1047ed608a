/*
 * Handles the top bar's window buttons. It minimizes through the Windows user32 API, switches
 * between a 1600 by 900 window and fullscreen at the monitor's resolution, and quits.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class UI_TopBarPanel : MonoBehaviour
{
    /// <summary>
    /// The ShowWindow command value that minimizes a window.
    /// </summary>
    private const int SW_MINIMIZE = 6;

    // DllImport to call Windows API functions
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll")]
    private static extern System.IntPtr GetActiveWindow();

    public void OnMinimizeButtonClick()
    {
        System.IntPtr windowHandle = GetActiveWindow();
        ShowWindow(windowHandle, SW_MINIMIZE); // Minimize the window
    }

    public void OnToggleWindowMode()
    {
        if (Screen.fullScreen)
        {
            Screen.SetResolution(1600, 900, false); // Switch to windowed mode
        }
        else
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true); // Switch to fullscreen mode
        }
    }

    public void OnCloseButtonClick()
    {
        Application.Quit();
    }
}
