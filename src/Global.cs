using UnityEngine;

//  Mostly a collection of static calculations used in various places
public static class Global{

    /// <summary>
    /// res is a fraction: 0.25 turns 40 damage into 30. A res above 1 gives negative damage.
    /// </summary>
    public static float CalculateResistDamage(float dmg, float res)
    {
        return dmg * (1 - res);
    }

}
