/*
 * Plays the splash as a state machine keyed on the two clamped timers. The logo fades in over
 * alphaTime, then frames advance over splashTime while the sound plays, then logo and background
 * fade out. After that the splash flag clears, the object is destroyed and music starts.
 */
using UnityEngine;

public class UISplash : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip acCalnotix;

	public SpriteRenderer spriteRenderer;
	public SpriteRenderer backgroundRenderer;
	
	public Sprite[] sprites;

	private float splashTimer;
	private float alphaTimer;
	
	private float splashTime        = 1f;
	private float alphaTime			= 0.3f;

	public void PlaySound() {
		if(audioSource.isPlaying) return;
		audioSource.priority = 0;

        // Plays only when the Music preference is 0, which is also its default.
        if(PlayerPrefs.GetInt("Music", 0) == 0)
        {
        	audioSource.Play();
        }
        
	}

	public void LoadScene() {
	}

    void Awake()
    {
        audioSource.clip = acCalnotix;
    }
	
	void Update () {

		if(splashTimer == 0f && alphaTimer < alphaTime) {
			alphaTimer = Mathf.Clamp(alphaTimer + Time.deltaTime, 0f, alphaTime);
			spriteRenderer.color = new Color(1f, 1f, 1f, alphaTimer / alphaTime);
		}
        else if (splashTimer == splashTime && alphaTimer == 0f)
        {
            IngameUIManager.Instance.isSplashOn = false;
			Destroy(this.gameObject);
            SettingsManager.Instance.GetSoundMusic();
			AudioManager.Instance.Play(true);
        }
		else if(splashTimer == splashTime && alphaTimer <= alphaTime) {
			alphaTimer = Mathf.Clamp(alphaTimer - Time.deltaTime, 0f, alphaTime);
			spriteRenderer.color = new Color(1f, 1f, 1f, alphaTimer / alphaTime);
			backgroundRenderer.color = new Color(1f, 1f, 1f, alphaTimer / alphaTime);
		}
		else {
			StartCoroutine(G._SyncAdConfig());
			PlaySound();
			splashTimer = Mathf.Clamp(splashTimer + Time.deltaTime, 0f, splashTime);
			// With splashTime 1, the index is splashTimer * length - 1, floored at 0. For 4
			// sprites, splashTimer 0.5 gives frame 1 and 1.0 gives frame 3, the last.
			spriteRenderer.sprite = sprites[(int)Mathf.Max(0f, (splashTimer * sprites.Length) - splashTime)];
		}
	}
}
