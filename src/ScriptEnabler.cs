/*
 * On each enable, reads the chosen level from PlayerPrefs, defaulting to 1. It enables the
 * component on this object whose type name is listed for that level, shows that level's mission
 * text and applies the stored volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScriptEnabler : MonoBehaviour
{
    public string[] allClassesName;
    private int selectedLevelNo;
    bool isScriptEnable;
    GameObject lvlHandler;
    GameObject HudPanel;
    public string[] allMissionStatments;
    public Text missionText;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        lvlHandler = GameObject.Find("LevelHandler");
        HudPanel = lvlHandler.GetComponent<ButtonClicks>().HudPanel;
        isScriptEnable = true;
        selectedLevelNo = PlayerPrefs.GetInt("SelectedLevel",1);
        EnableAppropriateScript(selectedLevelNo);

        AudioListener.volume = PlayerPrefs.GetFloat("SoundValue", 1);
    }

    /// <summary>
    /// Levels are 1-based: level 1 uses entry 0 of both arrays.
    /// </summary>
    void EnableAppropriateScript(int lvlNumber)
    {
        (GetComponent(allClassesName[lvlNumber - 1]) as MonoBehaviour).enabled = true;
        missionText.text = allMissionStatments[lvlNumber - 1];
    }
 
}
