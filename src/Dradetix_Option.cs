/*
 * Drives the options screen. It binds the two sound toggles to PlayerPrefs keys, selects the
 * toggle for the saved language and shows the app version. A missing key counts as on.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class Dradetix_Option : MonoBehaviour
{
    
    [Header("Audio Sources")]
    public GameObject       SoundBtn;
    public GameObject       SoundEffectBtn;

    public ToggleGroup      _language;

    public Text _version;
    
    void Awake()
    {
        
        SoundBtn.GetComponent<Toggle>().onValueChanged.AddListener(SetSound);

        SoundEffectBtn.GetComponent<Toggle>().onValueChanged.AddListener(SetSoundEffect);

        int sound = PlayerPrefs.HasKey("Sound") ? PlayerPrefs.GetInt("Sound") : 1;
        int effect = PlayerPrefs.HasKey("SoundEffect") ? PlayerPrefs.GetInt("SoundEffect") : 1;

        // The listeners are already attached, so a change here calls SetSound or SetSoundEffect,
        // which writes the same value back.
        SoundBtn.GetComponentInChildren<Toggle>().isOn = (sound == 1);
        SoundEffectBtn.GetComponentInChildren<Toggle>().isOn = (effect == 1);

        LanguageSet(BF_App.Instance.LoadLanguage());

        _version.text = "Ver " + Application.version;
    }

    void OnEnable()
    {
        LanguageSet(BF_App.Instance.LoadLanguage());
    }

    void LanguageSet(int lang)
    {
        // GameObject.Find returns only an active object named Language_Tbtn.
        GameObject langObj = GameObject.Find("Language_Tbtn");

        for (int i = 0; i < langObj.transform.childCount; i++)
        {
            Toggle t = langObj.transform.GetChild(i).GetComponent<Toggle>();

            // Child toggles are matched by object name. For language 2, only the child named "2"
            // is turned on.
            if (t.name == lang.ToString())
                t.isOn = true;
            else
                t.isOn = false;
        }
    }

    public void SetSound(bool on)
    {
        PlayerPrefs.SetInt("Sound", (on) ? 1 : 0);
    }

    public void SetSoundEffect(bool on)
    {
        PlayerPrefs.SetInt("SoundEffect", (on) ? 1 : 0);
    }
}
