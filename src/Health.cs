using UnityEngine;

/// <summary>
/// A zombie's health; at zero the zombie is dead and no longer tagged Enemy.
/// </summary>
public class Health : MonoBehaviour
{
    public float health = 100;
    public float damagePerShot = 50;

    public void Damage()
    {
        health = health - damagePerShot;
        if (health <= 0)
        {
            tag = "Untagged";
        }
    }
}
