/*
 * Grants passive experience: Start turns the minute interval into seconds and starts an endless
 * coroutine that, once per interval, awards rewardXP through the player manager, but only while it
 * reports passive XP as enabled.
 */
using System.Collections;
using UnityEngine;

public class EarnXP : MonoBehaviour
{
    public int rewardXP = 10;
    public float intervalInMinutes = 5f;
    private float intervalInSeconds;
    private int minCount = 0;

    void Start()
    {
        intervalInSeconds = intervalInMinutes * 60f;
        StartCoroutine(EarnXPRoutine());
    }

    IEnumerator EarnXPRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(intervalInSeconds);
            if (PlayerManager.Instance.IsPassiveXP())
            {
                PlayerManager.Instance.ReceiveXP(rewardXP);
            }
        }
    }

  
}
