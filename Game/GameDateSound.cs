using UnityEngine;

/// <summary>
/// GameDate, sound: the saved music and sound switches (both on at first), playing through the
/// game's own audio sources, and silence while a video ad plays.
/// </summary>
public partial class GameDate
{
	const string key_isMusicOpen = "isMusicOpen_dx";
	const string key_isSoundOpen = "isSoundOpen_dx";

	/// <summary>
	/// True from CloseAdsAudio to OpenAdsAudio: nothing plays meanwhile.
	/// </summary>
	static bool isAdsAudioClosed = false;
	static bool isCrossSceneBGMPausedForAds = false;
	static AudioSource gameBGMPausedForAds = null;

	/// <summary>
	/// The saved music switch.
	/// </summary>
	public static bool GetMusic()
	{
		return LoadInt(key_isMusicOpen, 1) == 1;
	}

	/// <summary>
	/// The saved sound switch.
	/// </summary>
	public static bool GetSound()
	{
		return LoadInt(key_isSoundOpen, 1) == 1;
	}

	/// <summary>
	/// Whether music may play now: switched on and no ad playing.
	/// </summary>
	public static bool IsMusic()
	{
		return GetMusic() && !isAdsAudioClosed;
	}

	/// <summary>
	/// Whether sounds may play now: switched on and no ad playing.
	/// </summary>
	public static bool IsSound()
	{
		return GetSound() && !isAdsAudioClosed;
	}

	public static void SetMusic(bool isOpen)
	{
		SaveInt(key_isMusicOpen, isOpen ? 1 : 0);
	}

	public static void SetSound(bool isOpen)
	{
		SaveInt(key_isSoundOpen, isOpen ? 1 : 0);
	}

	/// <summary>
	/// Plays one sound on the caller's audio source, over whatever it already plays.
	/// </summary>
	public static void PlaySound(AudioSource source, AudioClip clip)
	{
		if (source == null || clip == null || !IsSound())
		{
			return;
		}
		source.PlayOneShot(clip);
	}

	/// <summary>
	/// Puts a looping track on the caller's audio source and starts it when music is on.
	/// </summary>
	public static void PlayBGMusic(AudioSource source, AudioClip clip)
	{
		if (source == null)
		{
			return;
		}
		source.Stop();
		source.clip = clip;
		source.loop = true;
		if (clip != null && IsMusic())
		{
			source.Play();
		}
	}

	/// <summary>
	/// Before a video ad: the music that plays (the menus' cross-scene track, a level's track) is
	/// paused and the game's sounds stop.
	/// </summary>
	public static void CloseAdsAudio()
	{
		if (isAdsAudioClosed)
		{
			return;
		}
		isAdsAudioClosed = true;

		CrossSceneBGM crossSceneBGM = CrossSceneBGM.instance;
		AudioSource bgmSource = crossSceneBGM != null ? crossSceneBGM.GetComponent<AudioSource>() : null;
		isCrossSceneBGMPausedForAds = bgmSource != null && bgmSource.isPlaying;
		if (isCrossSceneBGMPausedForAds)
		{
			CrossSceneBGM.PauseBGM();
		}

		gameBGMPausedForAds = null;
		AudioSource gameBGMSource = BGManage.Instance != null ? BGManage.Instance.GetComponent<AudioSource>() : null;
		if (gameBGMSource != null && gameBGMSource.isPlaying)
		{
			gameBGMSource.Pause();
			gameBGMPausedForAds = gameBGMSource;
		}

		AudioSource soundSource = SoundManage.Instance != null ? SoundManage.Instance.GetComponent<AudioSource>() : null;
		if (soundSource != null)
		{
			soundSource.Stop();
		}
	}

	/// <summary>
	/// After the ad: the music paused for it goes on, if music is still switched on.
	/// </summary>
	public static void OpenAdsAudio()
	{
		if (!isAdsAudioClosed)
		{
			return;
		}
		isAdsAudioClosed = false;

		if (isCrossSceneBGMPausedForAds && GetMusic())
		{
			CrossSceneBGM.UnpauseBGM();
		}
		isCrossSceneBGMPausedForAds = false;

		if (gameBGMPausedForAds != null && GetMusic())
		{
			gameBGMPausedForAds.Play();
		}
		gameBGMPausedForAds = null;
	}
}
