/*
 * Integer 2D cell coordinates with a Euclidean length and component-wise addition, subtraction and
 * scaling.
 */
using UnityEngine;

public struct IntVector2
{
    /// <summary>
    /// Just a holder of two ints.
    /// Made for efficiency of straight cell tranfsormation instead of float drift
    /// </summary>
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public float Magnitude()
    {
        // Returns the straight-line length as a float, for example (3, -4) gives 5.
        return Mathf.Sqrt(Mathf.Pow(Mathf.Abs(x), 2) + Mathf.Pow(Mathf.Abs(y), 2));
    }

    public static IntVector2 operator +(IntVector2 a, IntVector2 b)
    {
        return new IntVector2(a.x + b.x, a.y + b.y);
    }
    public static IntVector2 operator +(IntVector2 a, Vector2 b)
    {
        // Vector2 components are cast to int, which truncates toward zero: (2, 3) + (1.7, -0.6)
        // gives (3, 3).
        return new IntVector2(a.x + (int)b.x, a.y + (int)b.y);
    }
    public static IntVector2 operator -(IntVector2 a, IntVector2 b)
    {
        return new IntVector2(a.x - b.x, a.y - b.y);
    }
    public static IntVector2 operator -(IntVector2 a, Vector2 b)
    {
        return new IntVector2(a.x - (int)b.x, a.y - (int)b.y);
    }
    public static IntVector2 operator *(IntVector2 a, int b)
    {
        return new IntVector2(a.x * b, a.y * b);
    }
}
