/*
 * Empty base component from which Enemy, Exit, Floor, HatchAnimation, MarkedFloor and Wall derive.
 */
using UnityEngine;

public class Detectable : MonoBehaviour 
{
}
