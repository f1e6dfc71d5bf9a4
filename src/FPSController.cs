using UnityEngine;

/// <summary>
/// FPS camera controller which implements mouselook
/// </summary>
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSController : MonoBehaviour
{
   

    //Camera sensitivity in X axis
    public float sensitivityX = 15F;
    //Camera sensitivity in Y axis
    public float sensitivityY = 15F;

    /// <summary>
    /// Multiplies sensitivityX; together with sensitivityX it scales every Aim input.
    /// </summary>
    [HideInInspector]
    public float sensitivityXMult =1f; 
    [HideInInspector]
    public float sensitivityYMult = 1f;
    //interpolation value for mouselook smoothing
    public float delayMouse = 3f;
    [HideInInspector]
    private Vector2 mouseDirection;
    //FPS camera used by the player
    public Camera FPSCamera;
    
    //minimum vertical angle of camera rotation
    public float minimumX = -360F;
    //maximum vertical angle of camera rotation
    public float maximumX = 360F;
    //minimum horizontal angle of camera rotation
    public float minimumY = -60F;
    //maximum horizontal angle of camera rotation
    public float maximumY = 60F;
    //true to add a slight noise sway to the camera
    public bool Noise;
    //you can edit these two values to make the noise suit your game better

    //first noise multiplier
    public float noiseX = 0.1f;
    //second noise multiplier
    public float noiseY = 0.1f; 
   
    /* Privates */
    //horizontal and vertical rotation values
    private float rotationX = 0F;
    private float rotationY = 0F;
    //true vertical and horizontal values without the smoothing applied by mouselook
    private float rotationXtemp = 0F;
    private float rotationYtemp = 0F;
    //camera's base rotation
    private Quaternion originalRotation;
    //breath and noisemaker values
    private float noisedeltaX = 0F;
    private float noisedeltaY = 0F;
    private float breathHolderValtarget = 1f;
    private float breathHolderVal = 1f;

    /// <summary>
    /// Pitch offset in degrees added on top of the look pitch. Set by Stun and decayed every frame
    /// in Update.
    /// </summary>
    private float stunY = 0f;

    //Direction vector of the character movement used to set the state of it
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 rotationDif;
    [HideInInspector]
    public Vector3 positionDif;
    private Vector3 lastRotation;
    private Vector3 lastPosition;

    private Vector3 localCameraPositionTemp;
    private Quaternion localCameraRotationTemp;
    //for applying recoil to the camera when firing weapons, looks bad if it's too high
    private Vector3 localCameraRotationOffset;

    void Start()
    {
        //find the fpscamera if the field wasn't populated in the editor
        if (!FPSCamera)
        {
            // Also searches this object itself, not only its children.
            FPSCamera = GetComponentInChildren<Camera>();
        }
        //store the camera's local position and rotation
        if (FPSCamera)
        {
            localCameraPositionTemp = FPSCamera.gameObject.transform.localPosition;
            localCameraRotationTemp = FPSCamera.gameObject.transform.localRotation;

        }

        //freeze rotation on the rigidbody if we have one so it doesn't just spazz out

        if (GetComponent<Rigidbody>())
        {
            // Stops physics from rotating the body while Update rebuilds its rotation every frame.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
		//Store the base character rotation
        originalRotation = transform.localRotation;
        
    }


    /// <summary>
    /// Wraps only once, then clamps. With min -60 and max 60, -370 becomes -10 and 400 becomes 40.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    
    //this function is used by the weapons to apply recoil
    public void CameraForceRotation(Vector3 axis)
    {
        localCameraRotationOffset = axis;
    }

    public void SetArmsightState(bool val)
    {
        
    }

    void FixedUpdate()
    {
    }
    
    public void Boost(float mult)
    {
        

    }

    /// <summary>
    /// Shapes the input, then stores it in direction turned by the character's yaw, level in world
    /// space: (0.5,0,0) has length 0.5 and becomes 0.25 long; (3,0,4) has length 5, is capped at 1
    /// and stays 1.
    /// </summary>
    public void Move(Vector3 directionVector)
    {
        //Scales the input vector
        if (directionVector != Vector3.zero)
        {
            //get the length of input vector
            float directionLength = directionVector.magnitude;

            //Normalize the directional input so the player does not go faster in a diagonal
            directionVector = directionVector / directionLength;

            //Makes sure the directional length does not exceed 1
            directionLength = Mathf.Min(1, directionLength);

            // Implements increasing acceleration based on input, slow walks at first, moves faster as you input harder
            directionLength = directionLength*directionLength;

            // Applies the squared length to the normalized direction
            directionVector = directionVector*directionLength;

        }

        //Keeps only the yaw of the character rotation
        Quaternion q = transform.rotation;
        // Only the yaw survives; pitch and roll are zeroed.
        Vector3 r = q.eulerAngles;
        r.x = 0;
        r.z = 0;
		q.eulerAngles = r;

        //Sets the direction vector
        direction = q * directionVector;

    }


    //Converts mouse/touch acceleration to aiming rotation.
    public void Aim(Vector2 direction)
    {
        //assigns the look direction
        mouseDirection = direction;
    }
    /// <summary>
    /// mouseDirection persists until the next Aim call, so it is applied every frame; callers must
    /// call Aim each frame, with zero when idle.
    /// </summary>
    void Update()
    {
        // Decays 1/20 of the remaining stun per frame (10, 9.5, 9.025...); this is per frame, not
        // per second.
        stunY += (0 - stunY) / 20f;
        //applies noise if it's set to true
        if (Noise)
        {
            // Integer Random.Range gives -10..9. Easing is 1/100 per frame scaled by timeScale, so
            // the sway freezes while paused.
            noisedeltaX += ((Mathf.Cos(Time.time) * (UnityEngine.Random.Range(-10, 10)) / 5 * noiseX) - noisedeltaX) / 100 * Time.timeScale;
            noisedeltaY += ((Mathf.Sin(Time.time) * (UnityEngine.Random.Range(-10, 10)) / 5 * noiseY) - noisedeltaY) / 100 * Time.timeScale;

        }
        else { noisedeltaX = 0; noisedeltaY = 0; }

        //applies the mouse check direction and deals with the noise, mouse sensitivity multipliers and so on.
        rotationXtemp += (mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX*breathHolderVal);
        rotationYtemp += (mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY*breathHolderVal);

		//smooths out the movement based on what you told it to use as a delay
        rotationX += ((rotationXtemp - rotationX) / delayMouse * Time.timeScale);
        rotationY += ((rotationYtemp - rotationY) / delayMouse* Time.timeScale);

        //assures that your out of bounds variables don't spaz out
        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }

        //applies the rotation x and rotation y variables as well as the max and min values for x and y as vector3s to change the rotation
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);
        // Clamping the pitch target too means input past the limit is discarded instead of having
        // to be dragged back first; yaw's target is not clamped.
        rotationYtemp = ClampAngle(rotationYtemp, minimumY, maximumY);


        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        // The axis is Vector3.left, so a positive rotationY or stun tilts the view up.
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY+stunY, Vector3.left);
        
        //final rotation is the origin rotation times the new rotation
        transform.localRotation = originalRotation * xQuaternion * yQuaternion;


        //eases the breath value toward its target
        breathHolderVal += ((breathHolderValtarget - breathHolderVal)/10f);
        // Requires FPSCamera, since Start only searches children. These are raw Euler differences,
        // so crossing 0/360 gives jumps like 1 - 359 = -358.
        rotationDif = FPSCamera.transform.rotation.eulerAngles - lastRotation;
        
        positionDif = FPSCamera.transform.localPosition - lastPosition;
        lastPosition = FPSCamera.transform.localPosition;
        lastRotation = FPSCamera.transform.rotation.eulerAngles;
    }


    /// <summary>
    /// Multiplies the noise sway: 0 removes it, 1 is full. It is reached gradually at 1/10 per
    /// frame.
    /// </summary>
    public void Holdbreath(float val)
    {
        breathHolderValtarget = val;
    }
    /// <summary>
    /// Replaces any current stun rather than adding to it.
    /// </summary>
    public void Stun(float val)
    {
        stunY = val;
    }

}
