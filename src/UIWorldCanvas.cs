using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows texts in the world, such as damage numbers, that rise and go away.
/// </summary>
public class UIWorldCanvas : MonoBehaviour
{
    public static UIWorldCanvas Instance;

    [SerializeField]
    private float _riseSpeed = 1f;
    [SerializeField]
    private float _duration = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void ShowFloatingText(string text, Vector3 position)
    {
        GameObject floatingText = new GameObject("Floating Text");
        floatingText.transform.parent = transform;
        floatingText.transform.position = position;
        floatingText.AddComponent<Text>().text = text;

        StartCoroutine(Rise(floatingText));
    }

    IEnumerator Rise(GameObject floatingText)
    {
        float time = 0f;
        // With the defaults (speed 1, duration 1) the text rises about 1 unit before it is
        // destroyed.
        while (time < _duration)
        {
            time += Time.deltaTime;
            floatingText.transform.position += Vector3.up * _riseSpeed * Time.deltaTime;
            // This waits one frame, so the text moves once per frame by speed times that frame's
            // delta.
            yield return 0;
        }
        Destroy(floatingText);
    }
}
