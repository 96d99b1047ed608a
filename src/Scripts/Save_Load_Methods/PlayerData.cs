/*
 * Snapshot of the player's level, experience, outfit and owned object IDs, read from the player
 * manager on construction for saving.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    // Stores the player's Information

    public int level;
    public int experience;
    public int currentOutfit;

    public List<string> ownedObjectID;

public PlayerData()
    {
        level = PlayerManager.Instance.GetPlayerLevel();
        experience = PlayerManager.Instance.GetPlayerXP();
        currentOutfit = PlayerManager.Instance.GetCurrentOutfit();
        // This is the manager's own list, not a copy.
        ownedObjectID = PlayerManager.Instance.ownedObjectID;
    }

   
}
