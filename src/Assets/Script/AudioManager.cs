/*
 * Plays the game's background music and sound effects through one AudioObject per clip, each
 * parented under this component's object. Reset fills the clip fields in the editor, and Awake
 * turns them into AudioObjects and publishes the instance. The remaining methods act on those
 * objects by SFXType index, so the clip array and the object array both follow the enum's order.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance
	{
		get
		{
			return AudioManager.m_instance; 
		}
	}

	private void Awake()
	{
		m_instance = this;

		// Music pref 0 (the default) gives a volume of 0.8 and 1 gives a muted 0; any other stored
		// value leaves ingameBgmObject unset.
		if (PlayerPrefs.GetInt("Music", 0) == 0)
		{
			ingameBgmObject = AudioObject.Create().Set(ingameBgm, true, 0.8f, 0f, true).SetPriority(100);
			ingameBgmObject.gameObject.transform.parent = this.transform;
		}
		else if (PlayerPrefs.GetInt("Music", 0) == 1)
		{
			ingameBgmObject = AudioObject.Create().Set(ingameBgm, true, 0f, 0f, true).SetPriority(100);
			ingameBgmObject.gameObject.transform.parent = this.transform;
		}
		
		// The array is sized by EndOfIndex, so sfxList must hold at least that many entries. A
		// missing clip leaves its slot null, and StopSFX, PlaySFX, Mute and Play skip null slots.
		sfxObjectList = new AudioObject[(int)SFXType.EndOfIndex];
		for (int i = 0; i < (int)SFXType.EndOfIndex; i++)
		{
			if (sfxList[i] != null)
			{
				sfxObjectList[i] = AudioObject.Create().Set(sfxList[i], false, 1f, 1f, false).SetPriority(0);
				sfxObjectList[i].gameObject.transform.parent = this.transform;
			}
			else
			{
				Debug.LogError("★Calnotix Error★ :: " + ((SFXType)i).ToString() + " Not Found!");
			}
		}
	}


	/// <summary>
	/// Unity editor callback. For each clip it tries .ogg, then .mp3, then .wav under Assets/Sound
	/// and keeps the first that loads; effect files carry the SFXType member name, for example
	/// TouchCoin.ogg.
	/// </summary>
	private void Reset()
	{
		ingameBgm = Resources.LoadAssetAtPath("Assets/Sound/InGame_BGM.ogg", typeof(AudioClip)) as AudioClip;
		if (ingameBgm == null)
		{
			ingameBgm = Resources.LoadAssetAtPath("Assets/Sound/InGame_BGM.mp3", typeof(AudioClip)) as AudioClip;
		}
		if (ingameBgm == null)
		{
			ingameBgm = Resources.LoadAssetAtPath("Assets/Sound/InGame_BGM.wav", typeof(AudioClip)) as AudioClip;
		}
		
		sfxList = new AudioClip[(int)SFXType.EndOfIndex];
		for (int i = 0; i < (int)SFXType.EndOfIndex; i++)
		{
			sfxList[i] = Resources.LoadAssetAtPath("Assets/Sound/" + ((SFXType)i).ToString() + ".ogg", typeof(AudioClip)) as AudioClip;
			if (sfxList[i] == null)
			{
				sfxList[i] = Resources.LoadAssetAtPath("Assets/Sound/" + ((SFXType)i).ToString() + ".mp3", typeof(AudioClip)) as AudioClip;
			}
			if (sfxList[i] == null)
			{
				sfxList[i] = Resources.LoadAssetAtPath("Assets/Sound/" + ((SFXType)i).ToString() + ".wav", typeof(AudioClip)) as AudioClip;
			}
		}
	}
	
	public void Stop()
	{
		ingameBgmObject.Stop();
	}

	/// <summary>
	/// For music, isOn picks volume 0.8 or 0; for effects, every loaded object gets volume 0.
	/// </summary>
	public void Mute(bool isMusic, bool isOn)
	{
		if(isMusic)
		{
			if(isOn == true) 
				ingameBgmObject.Set(ingameBgm, true, 0.8f,1f, false).SetPriority(0);
			else
				ingameBgmObject.Set(ingameBgm, true, 0f,1f, false).SetPriority(0);
		}
		else
		{
			for (int i = 0; i < (int)SFXType.EndOfIndex; i++)
			{
				if (sfxObjectList[i] != null)
				{
					sfxObjectList[i].Set(sfxList[i], false, 0,1.5f, false).SetPriority(0);
				}
			}
		}
	}

	/// <summary>
	/// For music this starts the loop; for effects it only sets volume 0.7 on each loaded object,
	/// without playing any.
	/// </summary>
	public void Play(bool isMusic)
	{
		if(isMusic) ingameBgmObject.Play();
		else
		{
			for (int i = 0; i < (int)SFXType.EndOfIndex; i++)
			{
				if (sfxObjectList[i] != null)
				{
					sfxObjectList[i].Set(sfxList[i], false, 0.7f,1f, false).SetPriority(0);
				}
			}
		}
	}
	
	public void StopSFX(AudioManager.SFXType type)
	{
		int idx = (int)type;
		if (sfxObjectList[idx] != null)
		{
			sfxObjectList[idx].Stop();
		}
	}
	
	/// <summary>
	/// With force false, an effect already playing is left alone; with force true, AudioObject.Play
	/// restarts it, because effects are created non-looping.
	/// </summary>
	public void PlaySFX(AudioManager.SFXType type, bool force = true)
	{
		int idx = (int)type;
		if (sfxObjectList[idx] != null)
		{
			if (!force)
			{
				if (sfxObjectList[idx].IsPlaying == true)
					return;
			}
			sfxObjectList[idx].Play();
		}
	}
	
	/// <summary>
	/// Member names double as sound file names, and EndOfIndex is the count that sizes both arrays,
	/// so it must stay last.
	/// </summary>
	public enum SFXType
	{
		Soil = 0,
		Rock = 1,
		Wood = 2,
		DestroySoil = 3,
		DestroyRock = 4,
		DestroyWood = 5,
		ActiveFever = 6,
		TouchFever = 7,
		TouchCoin = 8,
		TouchCrystal = 9,
		ButtonClick = 10,
		UpgradeOpenButton = 11,
		BuildOpenButton = 12,
		StartDig = 13,
		TouchMonster = 14,
		DestroyMonster = 15,
		TouchWeb = 16,
		DestroyWeb = 17,
		ActiveUpgrade = 18,
		SpecialEquip = 19,
		StageUnlock = 20,
		TouchBox = 21,
		BoxDestroy = 22,
		NotEnughEnergy = 23,
		BuildHouse = 24,
		BuildComplete = 25,
		EndOfIndex = 26,
	}
	
	private static AudioManager m_instance;
	public AudioClip ingameBgm;
	public AudioObject ingameBgmObject;
	public AudioClip[] sfxList;
	public AudioObject[] sfxObjectList;
}
