/*
 * Plays background music on a single object named cross-sceneBGM that survives scene loads. The
 * static methods reach that object through the instance property, which finds it by name and
 * caches it. InitBGM runs only when isNewScene is set. It then picks the clip by the loaded
 * scene's name: the menu clip loops in mainMenu, stays or starts in loading, and stops in main and
 * any other scene. Music is muted whenever GameDate.GetMusic() is false.
 */
using UnityEngine;

public class CrossSceneBGM : MonoBehaviour {

	private AudioSource audioSource;
	public AudioClip bgmMenu;
	
	/// <summary>
	/// Gate for InitBGM, shared by all instances; every read of instance sets it to true, and
	/// InitBGM clears it.
	/// </summary>
	static bool isNewScene = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void InitSelf ()
	{
		DontDestroyOnLoad (gameObject);
		
		// audioSource is assigned only here, so the static methods need InitBGM to have run before
		// they touch it.
		audioSource = audio;
		audioSource.volume = 0.8f;
		SwitchMute ();

	}
	
	public void InitBGM() {
        // Returns at once unless instance has been read since the last run.
        if (!CrossSceneBGM.isNewScene) return;
        CrossSceneBGM.isNewScene = false;
		InitSelf();

		if (Camera.main != null) {
			transform.position = Camera.main.transform.position;
		}
			
		string sceneName = Application.loadedLevelName;
			
		// Picks the music behavior from the name of the loaded scene.
		switch (sceneName) {
		case "mainMenu":
			audioSource.clip = bgmMenu;
			audioSource.loop = true;
			
			if (GameDate.nowLevel == "main" && GameDate.NextLevelName () == "mainMenu" && Application.loadedLevelName == "main") {
			
				} else {
				
				if (!audioSource.isPlaying && GameDate.GetMusic ()) {
					audioSource.Play ();
					}
				}  
			

			
			break;
		
    	case "loading": 
				
    		// When leaving the main scene for mainMenu during loading, the menu clip starts if
    		// nothing is playing and music is on.
    		if (GameDate.nowLevel == "mainMenu" && GameDate.NextLevelName () == "main") { 	

    			} else if (GameDate.nowLevel == "main" && GameDate.NextLevelName () == "mainMenu" && 
    			           !audioSource.isPlaying && GameDate.GetMusic () && !audioSource.isPlaying && GameDate.GetMusic ()) {

    					audioSource.clip = bgmMenu;
    					audioSource.loop = true;
    					audioSource.Play();
       			}

    		break;
    		
    	case "main":
    			audioSource.Stop ();
    			
    		break;
    		
    	default:
    			audioSource.Stop ();
    		
    		break;
    		
    		} 
	}
	

    private static CrossSceneBGM _instance;
    public static CrossSceneBGM instance
    {
        get
        {
            if (_instance == null && GameObject.Find("cross-sceneBGM") != null)
            {
                _instance = GameObject.Find("cross-sceneBGM").GetComponent<CrossSceneBGM>();
            }
            // Any read, even one that returns null, sets isNewScene to true.
            CrossSceneBGM.isNewScene = true;
            return _instance;
        }        
    }
    
	public static void StartNewBGMusic(AudioClip newAudioClip)
	{
        if (instance != null)
        {
            instance.audioSource.Stop();
			// A clip started here plays once instead of looping.
			instance.audioSource.loop = false;
			instance.audioSource.clip = newAudioClip;
			instance.audioSource.Play();             
        }
	}
	
	public static void SwitchMute ()
	{
        if (instance != null) {
		instance.audioSource.mute = !GameDate.GetMusic ();
		}
	}
	
    public static void PauseBGM()
    {
        if (instance != null)
        {
            instance.audioSource.Pause();
        }
    }
 
    public static void UnpauseBGM()
    {
        if (instance != null && !instance.audioSource.isPlaying)
        {
            instance.audioSource.Play();
        }
    }
    
	/// <summary>
	/// After a level loads, InitBGM runs from here only when that level is named main.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "main") {
			InitBGM();
		}

	}
}
