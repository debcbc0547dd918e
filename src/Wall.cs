/*
 * Detectable marker for a wall, with an empty constructor.
 */
using UnityEngine;

public class Wall : Detectable
{

    public Wall()
    {
    }
}
