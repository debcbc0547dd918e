/*
 * Empty Detectable marker for a marked floor tile.
 */
using UnityEngine;

public class MarkedFloor : Detectable
{
}
