using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Sends control input to FPSController
/// </summary>
[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
    private FPSController FPSmotor;	//The motor that our input will be fed into
    public TouchScreenVal touchMove;
    public TouchScreenVal touchAim;
    public TouchScreenVal touchShoot;
    public TouchScreenVal touchZoom;
    public Texture2D ImgButton;
    public float TouchSensMult = 0.02f;
    public GameObject hand;
    public GameObject aimText;
    private bool isTutorialEnded;

    // Use this for initialization
    void Start()
    {
        isTutorialEnded = false;
        // Smoothing and decay in FPSController are per frame, so their pace depends on this rate.
        Application.targetFrameRate = 60;
        // Called by name; renaming TutorialEnd without updating this string silently stops the
        // tutorial from ending.
        Invoke("TutorialEnd", 8f);
        touchAim.ButtonArea.x = 0;
        touchAim.ButtonArea.y = 0;
        // Top 1/2.2 of the screen, about 491 px of a 1080 px height. The tutorial box in OnGUI
        // uses the same rectangle and must match.
        touchAim.ButtonArea.height = Screen.height / 2.2f;
        touchAim.ButtonArea.width = Screen.width;
    }

    void Awake()
    {
        FPSmotor = GetComponent<FPSController>();
    }

    void TutorialEnd()
    {
        isTutorialEnded = true;
        hand.SetActive(false);
        aimText.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // touch inputs for mobile here

        var touchAimDir = touchAim.OnDragDirection(true);
        FPSmotor.Aim(new Vector2(touchAimDir.x, -touchAimDir.y) * TouchSensMult);

        var touchMoveDir = touchMove.OnTouchDirection(false);
        FPSmotor.Move(new Vector3(touchMoveDir.x, 0, touchMoveDir.y));

        if (touchShoot.OnTouchPress())
        {
        }

        if (touchZoom.OnTouchRelease())
        {
        }

    }
    void OnGUI()
    {

        touchAim.Draw();
        if (isTutorialEnded == false)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height / 2.2f), string.Empty);
        }
    }
}
