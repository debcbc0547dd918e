/*
 * A subclass of Detectable that adds no members of its own.
 */
using UnityEngine;

public class Goal : Detectable {
	
}
