/*
 * Player health starts at 1 and is reduced by each given amount.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float healthValue = 1;

    public void DecreasePlayerHealth(float decVal)
    {
        healthValue = healthValue - decVal;
    }
}
