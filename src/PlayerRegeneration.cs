/*
 * Every second for the object's lifetime, adds resource regeneration to the player's stats,
 * skipping ticks while PlayerData.Instance is null.
 */
using UnityEngine;
using System.Collections;

public class PlayerRegeneration : MonoBehaviour
{
    private float _tickTime = 1;

    private IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(_tickTime);

            if (PlayerData.Instance != null)
            {
                PlayerData.Instance.Stats.AddResourceRegeneration();
            }
        }
    }
}
