using UnityEngine;

/// <summary>
/// Once a zombie script sets isMissionFailed, shows the failed panel and hides the HUD.
/// </summary>
public class ScoreScript : MonoBehaviour
{
    public bool isMissionFailed;
    private ButtonClicks buttons;

    void Start()
    {
        buttons = GetComponent<ButtonClicks>();
    }

    void Update()
    {
        if (isMissionFailed)
        {
            buttons.FailedPanel.SetActive(true);
            buttons.HudPanel.SetActive(false);
        }
    }
}
