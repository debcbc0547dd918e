using UnityEngine;

/// <summary>
/// A one-layer network: one weight per input slot, the output direction is the weighted sum of
/// the input directions.
/// </summary>
public class ANN : MonoBehaviour
{
    // Slots as PlayerController fills them: exit, wall, marked floor x2, floor x2.
    [SerializeField]
    private float[] _weights = { 1f, -1f, 0.25f, 0.25f, 0.5f, 0.5f };

    public Vector2[] Compute(Vector2[] inputs)
    {
        Vector2 output = Vector2.zero;
        for (int i = 0; i < inputs.Length && i < _weights.Length; i++)
        {
            output += inputs[i] * _weights[i];
        }
        return new Vector2[] { output };
    }
}
