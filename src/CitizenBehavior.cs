using UnityEngine;

/// <summary>
/// A civilian's health; at zero the civilian is dead and no longer tagged Civilian.
/// </summary>
public class CitizenBehavior : MonoBehaviour
{
    public float health = 100;
    public float damagePerHit = 0.5f;

    public float healthVal()
    {
        return health;
    }

    public void Damage()
    {
        health = health - damagePerHit;
        if (health <= 0)
        {
            tag = "Untagged";
        }
    }
}
