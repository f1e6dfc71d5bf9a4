using UnityEngine;

/// <summary>
/// Enabled by DoorScript; swings the door about its up axis until it stands at openAngle.
/// </summary>
public class doorOpeningScript : MonoBehaviour
{
    public float openingSpeed = 90;
    public float openAngle = 90;
    private float openedAngle;

    void Update()
    {
        float step = Mathf.Min(openingSpeed * Time.deltaTime, openAngle - openedAngle);
        if (step > 0)
        {
            openedAngle = openedAngle + step;
            transform.rotation = transform.rotation * Quaternion.AngleAxis(step, Vector3.up);
        }
    }
}
