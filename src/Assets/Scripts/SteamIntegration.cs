/*
 * Starts the Steam client on Awake and pumps its callbacks every frame while the client stays
 * valid.
 */
using UnityEngine;
using Steamworks;

public class SteamIntegration : MonoBehaviour
{
    private const uint SteamAppId = 0u; // placeholder: set the Steam app id

    private bool steamInitialized = false;

    void Awake()
    {
        try
        {          
            SteamClient.Init(SteamAppId);

            steamInitialized = SteamClient.IsValid;
        }
        catch (System.Exception ex)
        {
            // On failure the flag stays false, so Update never runs callbacks.
            Debug.Log(ex);
        }
    }

    void Update()
    {
        if (steamInitialized && SteamClient.IsValid)
        {
            SteamClient.RunCallbacks();           
        }
    }
}
