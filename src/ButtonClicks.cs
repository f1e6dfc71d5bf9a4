/*
 * Handles the level's HUD buttons and pause flow for the player object. Awake freezes time so that
 * the scene waits on the objective panel until Play unfreezes it and shows the HUD, and Pause and
 * the scene-loading buttons move Time.timeScale back and forth. Run and Fire share the run toggle
 * state through static flags and set movementSpeed on the player's moveCamera component, and Fire
 * also raycasts from the camera to damage enemies. Start reads the SelectedLevel preference, which
 * NextChapterMethod increments, and then polls once a second until no Enemy-tagged objects remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClicks : MonoBehaviour
{
    public GameObject player;
    public GameObject gunView;
    /// <summary>
    /// Static, so the state is shared by all instances and survives scene reloads; Start resets
    /// both to false.
    /// </summary>
    public static bool isRunBtnPressed;
    public static bool isFireBtnPressed;
    public GameObject HudPanel;
    public GameObject PausePanel;
    public GameObject LevelCompletePanel;
    public GameObject FailedPanel;
    public GameObject objectivePanel;
    public GameObject arrowIndicator;

    public Text myScoreLabel;
    public GameObject joyStickP;
    private Animator anim;
    public GameObject projectile;
    private SoundPlayerScript soundObj;
    /// <summary>
    /// Index 0 is shown while running and index 1 while walking.
    /// </summary>
    public Sprite[] runToggleImage;

    public string AppleAppId;

    private CharacterController control;
    protected Vector3 gravity = Vector3.zero;
    public float jumpSpeed = 10.0F;
    private bool jump = false;
    private int currentLevel;

    private Vector3 motion = Vector3.zero;

    void Awake()
    {
        Time.timeScale = 0;
    }

    void Start()
    {
        // Defaults to level 1 when the preference was never saved.
        currentLevel = PlayerPrefs.GetInt("SelectedLevel", 1);
        anim = player.GetComponent<Animator>();
        soundObj = GetComponent<SoundPlayerScript>();
        isRunBtnPressed = false;
        isFireBtnPressed = false;
        control = player.GetComponent<CharacterController>();
        jump = false;
        InvokeRepeating("ZombieChecker", 1, 1);
    }

    void Update()
    {

    }

    public void Run(GameObject me)
    {
        soundObj.PlayRunWalkToggleSound();
        isRunBtnPressed = !isRunBtnPressed;
        // The speed is 5 when running and 2 when walking, and FireButtonDis restores the same
        // pair.
        if (isRunBtnPressed)
        {
            player.GetComponent<moveCamera>().movementSpeed = 5;
            me.GetComponent<Image>().sprite = runToggleImage[0];
        }
        else
        {
            player.GetComponent<moveCamera>().movementSpeed = 2.0f;
            me.GetComponent<Image>().sprite = runToggleImage[1];
        }
    }

    public void Play()
    {
        Time.timeScale = 1;
        objectivePanel.SetActive(false);
        HudPanel.SetActive(true);
    }

    public void Fire()
    {
        // The player stands still while firing; FireButtonDis, invoked 0.9 s later, sets the speed
        // again from the run toggle.
        player.GetComponent<moveCamera>().movementSpeed = 0f;
        isFireBtnPressed = true;
        createBullet();
        Invoke("FireButtonDis", 0.9f);
    }

    void createBullet()
    {
        // Viewport point (0.5, 0.6) is the horizontal centre, 60% of the way up the screen.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.6f, 0));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // The root is checked so that a hit on any child collider of an enemy counts, and the
            // Health component must sit on that root.
            if (hit.transform.root.tag == "Enemy")
            {
                print("Enemy");
                Health h = hit.transform.root.GetComponent<Health>();
                if (h != null)
                {
                    h.Damage();
                }
            }
        }
    }

    public void Jump()
    {
        anim.SetTrigger("jump");
        jump = true;
    }

    void FireButtonDis()
    {
        isFireBtnPressed = false;
        if (isRunBtnPressed)
        {
            player.GetComponent<moveCamera>().movementSpeed = 5;
        }
        else
        {
            player.GetComponent<moveCamera>().movementSpeed = 2.0f;
        }
    }

    public void Pause()
    {
        soundObj.PlayButtonClickSound();
        HudPanel.SetActive(false);
        PausePanel.SetActive(true);
        HidingGunMethod();
        // Time is frozen last, after the HUD and joystick are hidden; Resume turns the joystick
        // back on.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        soundObj.PlayButtonClickSound();
        joyStickP.SetActive(true);
        Time.timeScale = 1;

        PausePanel.SetActive(false);
        HudPanel.SetActive(true);

        print("Resume");
        Time.timeScale = 1;
    }

    public void Home()
    {
        soundObj.PlayButtonClickSound();
        // Time and volume are restored before scene index 2 loads, since Pause leaves timeScale at
        // 0.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel(2);
    }

    public void Replay()
    {
        soundObj.PlayButtonClickSound();
        print(gameObject.name);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void SwitchGunMethod()
    {
    }

    public void NextChapterMethod()
    {
        soundObj.PlayButtonClickSound();
        currentLevel = PlayerPrefs.GetInt("SelectedLevel", 1);
        print("Curren Level" + currentLevel);
        // For example, saved level 2 becomes 3; the current scene is then reloaded and its Start
        // reads the new value.
        currentLevel = currentLevel + 1;
        PlayerPrefs.SetInt("SelectedLevel", currentLevel);
        Application.LoadLevel(Application.loadedLevel);
    }

    void HidingGunMethod()
    {
        joyStickP.SetActive(false);
    }

    void NowTimeScaleChange()
    {
        Time.timeScale = 0;
    }

    public void More()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            Application.OpenURL("https://itunes.apple.com/us/developer/sample-studio/id000000000");
        }
    }

    public void Rate()
    {
        soundObj.PlayButtonClickSound();

		// Opens the store page for this app's identifier on Android, or the review page for
		// AppleAppId on iPhone; other platforms do nothing.
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
		}
		// applet store link
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=" + AppleAppId + "&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
		}
    }

    private void ScoreUpdater()
    {
    }
    public void Achievment()
    {
    }

    void ZombieChecker()
    {
        GameObject[] totalEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Once no Enemy remains, polling stops, and on level 3 the arrow indicator is also shown.
        if (totalEnemies.Length <= 0)
        {
            print(currentLevel);
            if (currentLevel == 3)
            {
                arrowIndicator.SetActive(true);
            }
            CancelInvoke("ZombieChecker");
        }
    }
}
