/*
 * Runs the settings popup. On a first run it picks a language from the device. It loads, toggles
 * and saves the sound and music flags, keeping the on/off labels, masks and AudioManager in step.
 * A saved value of 1 means off, and 0, the default, means on. It also opens and closes the credits
 * panel over a dark overlay.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{

    static SettingsManager m_Instance = null;

    public static SettingsManager Instance { get { return m_Instance; } }

    /// <summary>
    /// Loaded from the saved Language key in Awake.
    /// </summary>
    public static I18NLanguage LanguageType = I18NLanguage.Korean;

    public TextMesh settingsTitle;
    public TextMesh soundOnText;
    public TextMesh soundOffText;
    public TextMesh musicOnText;
    public TextMesh musicOffText;
    
    public GameObject soundMask;
    public GameObject musicMask;

    private int soundIdx;
    private int musicIdx;

    public GameObject creditObject;

    private bool isCreditOpen = false;

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;

        // An empty "gamedata" save counts as a first run, and only then is the language derived
        // from the system language. Korean, Japanese and Chinese are mapped directly, and every
        // other language falls back to English. Existing saves keep their stored language.
        if (PlayerPrefs.GetString("gamedata", string.Empty) == string.Empty)
        {
            switch(Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    PlayerPrefs.SetInt("Language", (int)I18NLanguage.Korean);
                    break;
                case SystemLanguage.Japanese:
                    PlayerPrefs.SetInt("Language", (int)I18NLanguage.Japanese);
                    break;
                case SystemLanguage.Chinese:
                    PlayerPrefs.SetInt("Language", (int)I18NLanguage.China);
                    break;
                default:
                    PlayerPrefs.SetInt("Language", (int)I18NLanguage.English);
                    break;
            }
        }

        // English is used if the key was never written.
        LanguageType = (I18NLanguage)PlayerPrefs.GetInt("Language", (int)I18NLanguage.English);
    }

    /// <summary>
    /// Loads the saved flags into soundIdx and musicIdx, which SetSound and SetMusic toggle from.
    /// If those are called before this, they start from 0 (on). When either channel is on, the
    /// in-game BGM clip is also assigned to ingameBgmObject with priority 0.
    /// </summary>
    public void GetSoundMusic()
    {
        soundIdx = PlayerPrefs.GetInt("Sound", 0);
        musicIdx = PlayerPrefs.GetInt("Music", 0);
        if (soundIdx == 1)
        {
            AudioManager.Instance.Mute(false, false);
            soundOnText.renderer.enabled = false;
            soundOffText.renderer.enabled = true;
            soundMask.gameObject.SetActive(true);
        }
        else
        {
            AudioManager.Instance.Play(false);
            AudioManager.Instance.ingameBgmObject.Set(AudioManager.Instance.ingameBgm, true, 0.8f, 1f).SetPriority(0);
            soundOnText.renderer.enabled = true;
            soundOffText.renderer.enabled = false;
            soundMask.gameObject.SetActive(false);
        }
        if (musicIdx == 1)
        {
            AudioManager.Instance.Mute(true, false);
            musicOnText.renderer.enabled = false;
            musicOffText.renderer.enabled = true;
            musicMask.gameObject.SetActive(true);
        }
        else
        {
            musicIdx = 0;
            AudioManager.Instance.Play(true);
            AudioManager.Instance.ingameBgmObject.Set(AudioManager.Instance.ingameBgm, true, 0.8f, 1f).SetPriority(0);
            musicOffText.renderer.enabled = false;
            musicOnText.renderer.enabled = true;
            musicMask.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Flips the flag, updates audio and labels, then saves it; from 0 the first branch turns sound
    /// off.
    /// </summary>
    public void SetSound()
    {
        if(soundIdx == 0)
        {
            soundIdx = 1;
            AudioManager.Instance.Mute(false, false);
            soundOnText.renderer.enabled = false;
            soundOffText.renderer.enabled = true;
            soundMask.gameObject.SetActive(true);
        }
        else
        {
            soundIdx = 0;
            AudioManager.Instance.Play(false);
            soundOnText.renderer.enabled = true;
            soundOffText.renderer.enabled = false;
            soundMask.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("Sound", soundIdx);
    }

    /// <summary>
    /// Turning music off mutes it and also stops it. Turning it on repeats the Mute call with true
    /// as the second argument and then plays.
    /// </summary>
    public void SetMusic()
    {
        if(musicIdx == 0)
        {
            musicIdx = 1;
            AudioManager.Instance.Mute(true, false);
            AudioManager.Instance.Stop();
            musicOnText.renderer.enabled = false;
            musicOffText.renderer.enabled = true;
            musicMask.gameObject.SetActive(true);
        }
        else
        {
            musicIdx = 0;
            AudioManager.Instance.Mute(true, true);
            AudioManager.Instance.Play(true);
            musicOffText.renderer.enabled = false;
            musicOnText.renderer.enabled = true;
            musicMask.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("Music", musicIdx);
    }

    /// <summary>
    /// Sets IngameUIManager.isCredit and blackScreen2 together with the panel animation;
    /// CloseCredit reverses all three.
    /// </summary>
    public void OpenCredit()
    {
        IngameUIManager.Instance.isCredit = true;
        creditObject.animation.Play("OpenCredit");
        IngameUIManager.Instance.blackScreen2.SetActive(true);
        isCreditOpen = true;
    }

    public void CloseCredit()
    {
        IngameUIManager.Instance.isCredit = false;
        creditObject.animation.Play("CloseCredit");
        IngameUIManager.Instance.blackScreen2.SetActive(false);
        isCreditOpen = false;
    }
}
