/*
 * Draws and runs a main menu with Unity's immediate-mode GUI. Start loads textures and button
 * backgrounds from Resources by path and turns an 800x480 design layout into screen rectangles
 * through GetWidth and GetHeight. OnGUI then picks one screen per GUI event, in this order: about,
 * quit dialog, or the main menu. Update toggles the quit dialog on Escape and mirrors that state
 * into CallUnityAd.isShowunityAd and the active state of UnityAdGameObj. The static IsSound flag
 * is read by Start and flipped by the sound buttons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenuNew : MonoBehaviour
{
	public AudioClip btnClickSound;
    /// <summary>
    /// Start replaces any inspector value with the AudioSource on this same object.
    /// </summary>
    public AudioSource audioSrc;
			 
    public Texture2D backgroundScreen1;
	public Texture2D backgroundScreen2;
	public Texture2D backgroundScreen3;
	public Texture2D logo;
    public Texture2D logo1;
    public Texture2D options;
    public Texture2D bottomLine;
	public Texture2D aboutUs;
			 
	/// <summary>
	/// Start sets only the normal, hover and active backgrounds of these styles; every other style
	/// setting comes from the inspector.
	/// </summary>
	public GUIStyle playStyle;
	public GUIStyle rateStyle;
	public GUIStyle moreStyle;
	public GUIStyle moreNewStyle;
	public GUIStyle	aboutStyle;
	public GUIStyle	exitStyle;
	public GUIStyle backStyle;
    public GUIStyle soundon;
    public GUIStyle soundoff;
    public GUIStyle yes;
    public GUIStyle no;
			 
    public Rect backgroundScreenPos1;
	public Rect backgroundScreenPos2;
	public Rect backgroundScreenPos3;
	public Rect logoPos;
    public Rect logoPos1;
    public Rect bottomLinePos;
    public Rect menuPos;
			 
	public Rect playPos;
	public Rect ratePos;
	public Rect morePos;
	public Rect aboutCPos;
	public Rect exitPos;
	public Rect aboutPos;
	public Rect backPos;
    public Rect soundpos;

    public Texture2D dialogframe;
    /// <summary>
    /// When true, OnGUI draws only the about screen, ahead of the quit dialog; the back button
    /// clears it.
    /// </summary>
    public bool showAbout = false;
			
	/// <summary>
	/// Flipped by Escape in Update; while true the quit dialog replaces the menu.
	/// </summary>
	bool showQuitDialog = false;
    /// <summary>
    /// Being static, the value is shared by every instance and lasts across scene loads for the
    /// rest of the run, so the menu remembers the sound choice.
    /// </summary>
    [System.NonSerialized]
    public static bool IsSound = true;
	/// <summary>
	/// Update calls SetActive on this on every Escape press, so it must be assigned in the
	/// inspector or that call throws.
	/// </summary>
	public GameObject UnityAdGameObj;
    public bool isOptions=false;
public void Start()
{

		audioSrc = GetComponent<AudioSource>();
		showQuitDialog = false;
		isOptions=false;

		// Clears the global listener pause, so audio in this scene is heard even if the flag was
		// set before it loaded.
		AudioListener.pause = false;
		// Resources.Load returns null for a missing path, and the cast then yields null; an asset
		// of another type makes the cast throw.
		backgroundScreen1 = (Texture2D)Resources.Load("MainMenu/bg");
		logo=(Texture2D)Resources.Load("MainMenu/Title");
        dialogframe=(Texture2D)Resources.Load("MainMenu/Exit_Mission");
        aboutUs=(Texture2D)Resources.Load("WeaponScreen");
        options=(Texture2D)Resources.Load("options");
        btnClickSound = (AudioClip)Resources.Load("Reload");
        
        playStyle.normal.background = (Texture2D)Resources.Load("MainMenu/Start-off");
        playStyle.hover.background = (Texture2D)Resources.Load("MainMenu/Start-on");
        playStyle.active.background = (Texture2D)Resources.Load("MainMenu/Start-on");

        yes.normal.background = (Texture2D)Resources.Load("MainMenu/Quit");
        yes.hover.background = (Texture2D)Resources.Load("MainMenu/Quit_h");
        yes.active.background = (Texture2D)Resources.Load("MainMenu/Quit_h");

        no.normal.background = (Texture2D)Resources.Load("MainMenu/TryMe");
        no.hover.background = (Texture2D)Resources.Load("MainMenu/TryMe_h");
        no.active.background = (Texture2D)Resources.Load("MainMenu/TryMe_h");

        rateStyle.normal.background = (Texture2D)Resources.Load("MainMenu/exitoff");
        rateStyle.hover.background = (Texture2D)Resources.Load("MainMenu/exiton");
        rateStyle.active.background = (Texture2D)Resources.Load("MainMenu/exiton");

        moreStyle.normal.background = (Texture2D)Resources.Load("MainMenu/shareOff");
        moreStyle.hover.background = (Texture2D)Resources.Load("MainMenu/shareOn");
        moreStyle.active.background = (Texture2D)Resources.Load("MainMenu/shareOn");

        moreNewStyle.normal.background = (Texture2D)Resources.Load("MainMenu/newmoreoff");
        moreNewStyle.hover.background = (Texture2D)Resources.Load("MainMenu/newmoreon");
        moreNewStyle.active.background = (Texture2D)Resources.Load("MainMenu/newmoreon");

        aboutStyle.normal.background = (Texture2D)Resources.Load("MainMenu/about_off");
        aboutStyle.hover.background = (Texture2D)Resources.Load("MainMenu/about_on");
        aboutStyle.active.background = (Texture2D)Resources.Load("MainMenu/Sabout_on");

        exitStyle.normal.background = (Texture2D)Resources.Load("MainMenu/exit-off");
        exitStyle.hover.background = (Texture2D)Resources.Load("MainMenu/exit-on");
        exitStyle.active.background = (Texture2D)Resources.Load("MainMenu/exit-on");

        backStyle.normal.background = (Texture2D)Resources.Load("LevelsMenu/back");
        backStyle.hover.background = (Texture2D)Resources.Load("LevelsMenu/back");
        backStyle.active.background = (Texture2D)Resources.Load("LevelsMenu/back");

        soundon.normal.background = (Texture2D)Resources.Load("MainMenu/Sound-on");
        soundon.hover.background = (Texture2D)Resources.Load("MainMenu/Sound-on");
        soundon.active.background = (Texture2D)Resources.Load("MainMenu/Sound-on");

        soundoff.normal.background = (Texture2D)Resources.Load("MainMenu/Sound-off");
        soundoff.hover.background = (Texture2D)Resources.Load("MainMenu/Sound-off");
        soundoff.active.background = (Texture2D)Resources.Load("MainMenu/Sound-off");
        
        // These rectangles are computed once from the screen size at Start, so a later resolution
        // change does not rescale them, unlike the quit dialog, which builds its rectangles on
        // every call.
        backgroundScreenPos1 = new Rect(0, 0,GetWidth(800), GetHeight(480));
        soundpos = new Rect(GetWidth(730), GetHeight(10), GetWidth(60), GetHeight(50));
		logoPos = new Rect(GetWidth(70), GetHeight(20), GetWidth(400),GetHeight(80));
		playPos = new Rect(GetWidth(50),GetHeight(220), GetWidth(240), GetHeight(60));
		ratePos = new Rect(GetWidth(50), GetHeight(350), GetWidth(240), GetHeight(59));
		morePos = new Rect(GetWidth(50), GetHeight(285), GetWidth(240), GetHeight(59));
		aboutPos = new Rect(GetWidth(112), GetHeight(350), GetWidth(250), GetHeight(59));
		exitPos = new Rect(GetWidth(720), GetHeight(400), GetWidth(72), GetHeight(72));
		aboutCPos = new Rect(0, 0, GetWidth(800), GetHeight(480));
		backPos = new Rect(GetWidth(10), GetHeight(10), GetWidth(104), GetHeight(40));

        // Starts or stops the background audio to match IsSound, so a sound-off choice still holds
        // when this scene is loaded again.
        if (IsSound) GetComponent<AudioSource>().Play();
        else GetComponent<AudioSource>().Stop();
    }

    public void OnEnable ()
    {
    	print("script was enabled");
    }

	public void Update()
    {
	if(Input.GetKeyDown(KeyCode.Escape))
	   {
	   // Each Escape press flips the dialog, so a second press closes it and deactivates the ad
	   // object again.
	   showQuitDialog=!showQuitDialog;	
		   if(showQuitDialog)
		   {
	       print("escape");
		   CallUnityAd.isShowunityAd=true;
			UnityAdGameObj.SetActive(true);
		   }
		   else
		   {
		   CallUnityAd.isShowunityAd=false;
		   UnityAdGameObj.SetActive(false);
		   }
		   
	   }
	   
	}

    /// <summary>
    /// Unity calls OnGUI several times per frame, for layout, repaint and input events, so each
    /// branch redraws its whole screen every time.
    /// </summary>
    public void OnGUI()
    {
        if (showAbout) showAboutWindow();
		else if(showQuitDialog) quitdialog();
	 	else StartCoroutine(showGUI());
    }

		public void quitdialog()
		{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundScreen1);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), dialogframe);
		
		if(GUI.Button(new Rect(GetWidth(80),GetHeight(360), GetWidth(180), GetHeight(70)), "",yes))
		{
		// Application.Quit has no effect in the editor; it only closes a built player.
		Application.Quit();
		}
		if(GUI.Button(new Rect(GetWidth(550),GetHeight(360), GetWidth(180), GetHeight(70)), "",no))
		{
		// This button opens an external page and leaves the dialog open; only Escape closes it.
		Application.OpenURL("https://games.example/apps/sniper-shooting-3d");
		}
	}

    public IEnumerator showGUI()
    {
        GUI.DrawTexture(backgroundScreenPos1, backgroundScreen1);
        // Both sound buttons share soundpos. The IsSound check comes before GUI.Button, so only
        // the button for the current state is drawn.
        if (IsSound && GUI.Button(soundpos, "", soundon))
        {
            audioSrc.PlayOneShot(btnClickSound);
            IsSound = false;
            GetComponent<AudioSource>().Stop();
        }
        if (!IsSound && GUI.Button(soundpos, "", soundoff))
        {
            audioSrc.PlayOneShot(btnClickSound);
            IsSound = true;
            GetComponent<AudioSource>().Play();
        }
        if (GUI.Button(playPos, "", playStyle))
        {
            audioSrc.PlayOneShot(btnClickSound);
            
            // The wait gives the click sound time to play. The coroutine resumes 0.8 s later and
            // loads the "levelmenu" scene, which must be in the build settings.
            yield return new WaitForSeconds(0.8f);
            Application.LoadLevel("levelmenu");
		
        }

        // The button at ratePos is drawn with moreNewStyle, not rateStyle.
        if (GUI.Button(ratePos, "", moreNewStyle))
        {
            audioSrc.PlayOneShot(btnClickSound);
            Application.OpenURL("https://games.example/developer");
        }
        if (GUI.Button(morePos, "", moreStyle))
        {
            audioSrc.PlayOneShot(btnClickSound);
            // Shares a title and a link through SocialNetworks.ShareURL, which the code here only
            // calls.
            SocialNetworks.ShareURL("Elite Commando Special Operation", "https://games.example/apps/elite-commando-special-operation");
        }
        if (GUI.Button(exitPos, "", exitStyle))
        {
            audioSrc.PlayOneShot(btnClickSound);
            Application.Quit();
        }

    }

    public void showAboutWindow()
    {
        // Covers the full design area, since aboutCPos spans 800x480 scaled to the screen.
        GUI.DrawTexture(aboutCPos, aboutUs);
        if (GUI.Button(backPos, "", backStyle))
        {
            audioSrc.PlayOneShot(btnClickSound);
            showAbout = false;
        }
    }
	
	public int GetHeight(float value)
    {
    
        // Maps a value on the 480-high design to pixels. With Screen.height 960 and value 240,
        // percent is 50 and the result is 480. The result is truncated to int.
        float percent = ((value * 100) / 480);
        
        return (int)(((Screen.height) * percent) / 100);
    
    }
    
	
	public int GetWidth(float value)
    {
        // Same as GetHeight, against the 800-wide design. With Screen.width 1600 and value 400,
        // percent is 50 and the result is 800.
        float percent = ((value * 100) / 800);
        return (int)(((Screen.width) * percent) / 100);
    }
	
}
