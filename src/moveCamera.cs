using UnityEngine;

/// <summary>
/// Moves the player along FPSController.direction; ButtonClicks sets movementSpeed.
/// </summary>
public class moveCamera : MonoBehaviour
{
    public float movementSpeed = 2.0f;
    private CharacterController control;
    private FPSController fpsController;

    void Start()
    {
        control = GetComponent<CharacterController>();
        fpsController = GetComponent<FPSController>();
    }

    void Update()
    {
        control.Move(fpsController.direction * movementSpeed * Time.deltaTime);
    }
}
