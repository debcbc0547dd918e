using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a skill's effect on the player for a while.
/// </summary>
public class SkillEffects : MonoBehaviour
{
    public static SkillEffects Instance;

    [SerializeField]
    private Transform _player;

    void Awake()
    {
        Instance = this;
    }

    public void LoadPlayerEffect(string resource, float seconds)
    {
        // The effect is parented to the player, so it moves with it.
        GameObject effect = Instantiate(Resources.Load("Effects/" + resource), _player) as GameObject;
        // The timer runs on this component; deactivating it stops the removal.
        StartCoroutine(RemoveEffect(effect, seconds));
    }

    IEnumerator RemoveEffect(GameObject effect, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(effect);
    }
}
