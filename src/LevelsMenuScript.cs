/*
 * Builds a level-select screen with the immediate-mode GUI, laid out on an 800x480 reference grid
 * that GetWidth and GetHeight scale to the real screen. Start loads the button styles, star and
 * lock textures and fonts from Resources, and marks level 1 as unlocked. Each OnGUI pass draws the
 * background and starts MapMenu, which starts one createLevelItem coroutine per level on the
 * current Page. Each item reads its unlock flag and score from PlayerPrefs, then draws a clickable
 * tile, a lock overlay or up to three stars. Clicking a tile, the back button or pressing Escape
 * plays a click sound, waits 0.8 seconds and then loads a scene.
 */
using UnityEngine;
using System.Collections;

 [System.Serializable]
 public class LevelsMenuScript : MonoBehaviour
{
 
	
     public GUISkin newSkin;
     public Texture2D MenuBackgroundTexture;
     public Rect levelFramePos;
     public Rect menuPos;
     public Texture2D levelFrame;
     public GUITexture gui_Texture;
	public AudioClip btnClickSound;
	public AudioSource audioSrc;
	public GUIStyle level2Texture;
	public GUIStyle level3Texture;
	public GUIStyle level4Texture;
	public GUIStyle level5Texture;
	public GUIStyle level6Texture;
	public GUIStyle level7Texture;
	public GUIStyle level8Texture;
	public GUIStyle level9Texture;
	public GUIStyle level10Texture;
	public GUIStyle level11Texture;
	public GUIStyle level12Texture;
	public GUIStyle level13Texture;
	public GUIStyle level14Texture;
	public GUIStyle level15Texture;
	public GUIStyle level16Texture;
	public GUIStyle level17Texture;
	public GUIStyle level18Texture;
	public GUIStyle level19Texture;
	public GUIStyle level20Texture;
	float w;
	float h;
	public Rect backgroundScreenPos1;
	public GUIStyle buttonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle backgroundTexture;
	public Texture StarTexture;
	public Texture StarActiveTexture;
	public Texture LevelLockedTexture;
	public Texture LoadingLevelTexture;
	public Texture2D backgroundScreen1;
	AsyncOperation asyncOperation;
	bool isLoadingLevel;
	public int Page;
	public GUIStyle NextStyle;
	public GUIStyle BackStyle;
	public GUIStyle labels;
	public LevelsMenuScript ()
	{
		// Screen size is captured here and read again in Start after the orientation is forced, so
		// the later values are the ones that count.
		this.w = Screen.width;
		this.h = Screen.height;
		this.Page = 1;
	}
	
    // Use this for initialization
     public virtual void  Start ()
     {
		this.audioSrc = this.GetComponent<AudioSource>();
		this.btnClickSound = (AudioClip)Resources.Load ("Reload");
		// An interstitial is requested from AdsManager before any menu resources are loaded.
		AdsManager.ShowHeyzapInterstitial();

		this.backgroundScreen1 = (Texture2D)Resources.Load ("LevelsMenu/bg");

		// NextStyle gets the "back arrow" images and BackStyle gets the "forword arrow" images;
		// these paths are used exactly as they stand.
		this.NextStyle.normal.background = (Texture2D)Resources.Load ("LevelsMenu/back arrow");
		this.NextStyle.hover.background = (Texture2D)Resources.Load ("LevelsMenu/back arrow");
		this.NextStyle.active.background = (Texture2D)Resources.Load ("LevelsMenu/fback arrow");

		this.BackStyle.normal.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");
		this.BackStyle.hover.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");
		this.BackStyle.active.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");

		this.backButtonStyle.normal.background = (Texture2D) Resources.Load ("LevelsMenu/backoff");
		this.backButtonStyle.hover.background = (Texture2D) Resources.Load ("LevelsMenu/back");
		this.backButtonStyle.active.background =(Texture2D)Resources.Load ("LevelsMenu/back");
		 
		 
		// Only the styles for levels 2 through 8 are filled from Resources here; level9Texture to
		// level20Texture keep whatever the Inspector assigned.
		this.level2Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level2");
		this.level2Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level2-ON");
		this.level2Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level2-ON");

		this.level3Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level3");
		this.level3Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level3-ON");
		this.level3Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level3-ON");

		this.level4Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level4");
		this.level4Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level4-ON");
		this.level4Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level4-ON");

		this.level5Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level5");
		this.level5Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level5-ON");
		this.level5Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level5-ON");

		this.level6Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level6");
		this.level6Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level6-ON");
		this.level6Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level6-ON");

		this.level7Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level7");
		this.level7Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level7-ON");
		this.level7Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level7-ON");

		this.level8Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level8");
		this.level8Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level8-ON");
		this.level8Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level8-ON");

		
		this.LoadingLevelTexture = (Texture)Resources.Load ("loading");
		this.LevelLockedTexture = (Texture)Resources.Load ("LevelsMenu/locked");
		this.levelFrame = (Texture2D)Resources.Load ("bg-frame");

		this.StarTexture = (Texture)Resources.Load ("off-stars");
		this.StarActiveTexture =  (Texture)Resources.Load ("on-stars");

		this.labels.normal.textColor = Color.yellow;
		// The font size scales with the shorter screen side, e.g. 720 / 15 = 48 on a 1280x720
		// screen.
		this.labels.fontSize = this.GetFontSize(15);
		this.labels.alignment = TextAnchor.MiddleCenter;
		this.labels.font = (Font)Resources.Load ("28 Days Later_0");

		 
		// GetWidth(800) and GetHeight(480) each return the full screen size, so these three rects
		// cover the whole screen.
		this.menuPos = new Rect (0, 0, this.GetWidth(800), this.GetHeight(480));
		 
		this.levelFramePos = new Rect (0, 0, this.GetWidth(800), this.GetHeight(480));
		 
		this.backgroundScreenPos1 = new Rect(0, 0, this.GetWidth(800), this.GetHeight(480));
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		w = Screen.width;
		h = Screen.height;

		// Level 1 is always unlocked, because createLevelItem treats a missing "LockedLevel" key
		// (GetInt returns 0) as locked.
		PlayerPrefs.SetInt ("LockedLevel1", 1);
		PlayerPrefs.Save ();
		// The AudioSource on this object plays or stops depending on the sound flag set in
		// MainMenuNew.
		if (MainMenuNew.IsSound)
			this.GetComponent<AudioSource>().Play ();
		else
			this.GetComponent<AudioSource>().Stop ();
		 
     }

	// Update is called once per frame
	public virtual void  Update ()
	{
		// GetKeyDown is true only in the frame the key goes down, so one press starts one
		// coroutine.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			 
			StartCoroutine (this.soundPlayToMenu ());
		}
	}

	/// <summary>
	/// The 0.8 second wait lets the click sound play before the scene change removes this object.
	/// </summary>
	public virtual IEnumerator soundPlayToMenu ()
	{
		this.audioSrc.PlayOneShot (this.btnClickSound);
		yield return new WaitForSeconds (0.8f);
		Application.LoadLevel ("main manu");
	}
	/// <summary>
	/// MapMenu is started on every OnGUI pass. StartCoroutine runs it synchronously up to its first
	/// yield, so the GUI calls below execute inside the current OnGUI event. Page 1 lays out levels
	/// 1–5 and Page 2 lays out levels 5–8; any other Page value draws no level tiles.
	/// </summary>
	public virtual IEnumerator  MapMenu ()
	{

		if (this.Page == 1) {
			StartCoroutine (this.createLevelItem (1, this.GetWidth (60), this.GetHeight (130), this.GetWidth (180), this.GetHeight (140), this.level2Texture));
			StartCoroutine (this.createLevelItem (2, this.GetWidth (290), this.GetHeight (130), this.GetWidth (180), this.GetHeight (140), this.level3Texture));
			StartCoroutine (this.createLevelItem (3, this.GetWidth (530), this.GetHeight (130), this.GetWidth (180), this.GetHeight (140), this.level4Texture));
			StartCoroutine (this.createLevelItem (4, this.GetWidth (170), this.GetHeight (280), this.GetWidth (180), this.GetHeight (140), this.level5Texture));
			StartCoroutine (this.createLevelItem (5, this.GetWidth (410), this.GetHeight (280), this.GetWidth (180), this.GetHeight (140), this.level6Texture));
		}
       
		if (this.Page == 2) {
			 
			
			StartCoroutine (this.createLevelItem (5, this.GetWidth (130), this.GetHeight (130), this.GetWidth (220), this.GetHeight (120), this.level5Texture));
			StartCoroutine (this.createLevelItem (6, this.GetWidth (430), this.GetHeight (130), this.GetWidth (220), this.GetHeight (120), this.level6Texture));
			StartCoroutine (this.createLevelItem (7, this.GetWidth (130), this.GetHeight (300), this.GetWidth (220), this.GetHeight (120), this.level7Texture));
			StartCoroutine (this.createLevelItem (8, this.GetWidth (430), this.GetHeight (300), this.GetWidth (220), this.GetHeight (120), this.level8Texture));
			
		}
		// Back button at reference position (25, 15), 60x40. Code after the yield runs in a later
		// frame, outside OnGUI.
		if (GUI.Button (new Rect (this.GetWidth (25), this.GetHeight (15), this.GetWidth (60), this.GetHeight (40)), string.Empty, this.backButtonStyle)) {
			 
			this.audioSrc.PlayOneShot (this.btnClickSound);
			
			yield return new WaitForSeconds (0.8f);
			Application.LoadLevel ("main manu");
		} 
		
		
	}
    
	/// <summary>
	/// level is both the PlayerPrefs key suffix and the build index passed to
	/// Application.LoadLevel. x, y, w and h are already in screen pixels.
	/// </summary>
	public virtual IEnumerator  createLevelItem (int level, float x, float y, float w, float h, GUIStyle levelStyle)
	{
		int score = PlayerPrefs.GetInt ("level" + level);
		bool isLocked;
		isLocked = false;
		// A level counts as unlocked only when "LockedLevel<level>" holds a non-zero value.
		if (PlayerPrefs.GetInt ("LockedLevel" + level) == 0)
			isLocked = true;
		else
			isLocked = false;
		Rect buttonRect = new Rect (x, y, w, h);
		// The click is ignored for locked levels. On an unlocked level it starts the activity
		// indicator, plays the sound and, after 0.8 seconds, loads the scene by index. When no
		// click happens, the drawing code below runs in this same OnGUI call.
		if (GUI.Button (buttonRect, string.Empty, levelStyle))
		if (! isLocked)
		{
			StartCoroutine(this.Load());

			 
			this.audioSrc.PlayOneShot (this.btnClickSound);
			
			yield return new WaitForSeconds (0.8f);
			Application.LoadLevel (level);
		}
			 
		// Stars sit 150 reference units below the item's top edge. Scores of 50 or more light all
		// three stars, 30–49 light two and 10–29 light one. Below 10, no stars are drawn.
		if (! isLocked) {
			if (score >= 50) {
				 

				GUI.DrawTexture (new Rect (x + this.GetWidth (3), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (33), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (63), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
			}
			if (score >= 30 && score < 50) {
				
				GUI.DrawTexture (new Rect (x + this.GetWidth (3), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (33), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (63), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarTexture);
			}
			if (score >= 10 && score < 30) {
				
				GUI.DrawTexture (new Rect (x + this.GetWidth (3), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarActiveTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (33), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarTexture);
				GUI.DrawTexture (new Rect (x + this.GetWidth (63), y + this.GetHeight (150), this.GetWidth (30), this.GetHeight (30)), this.StarTexture);
			}
			if (score < 10) { 
					
			
			}
		}
		if (isLocked) {
			// The lock overlay is always 180x140 in reference units, whatever w and h were passed
			// in. It is drawn as a button over the tile, and clicking it has no effect.
			this.buttonStyle.normal.background =  (Texture2D) LevelLockedTexture;
			if (GUI.Button (new Rect (x + this.GetWidth (0), y + this.GetHeight (0), this.GetWidth (180), this.GetHeight (140)), string.Empty, buttonStyle)) {

			}		
		}
	}

	public virtual IEnumerator  startLevel (int level)
	{
		// The scene loads in the background while the loop yields once per frame. After each yield
		// it looks up "ProgressBar" and sends the current load progress to its material's
		// "_Progress" shader property.
		asyncOperation=Application.LoadLevelAsync (level);  
		while(!asyncOperation.isDone) 
		{
			yield return null;
			GameObject progressBar = GameObject.Find ("ProgressBar");
			progressBar.GetComponent<Renderer>().material.SetFloat("_Progress", asyncOperation.progress);
		}
	}
	public virtual void  OnGUI ()
	{
		
		// Both textures use full-screen rects, so the background drawn second covers the frame.
		GUI.DrawTexture (this.levelFramePos, this.levelFrame);
		GUI.DrawTexture (this.backgroundScreenPos1, this.backgroundScreen1);

		GUI.skin = this.newSkin;

		// The loading image is drawn only while isLoadingLevel is true.
		if(this.isLoadingLevel)
			GUI.DrawTexture (new Rect (this.GetWidth (600), this.GetHeight (410), this.GetWidth (150), this.GetHeight (33)), this.LoadingLevelTexture);
	
		StartCoroutine( this.MapMenu ());
	}

	public virtual int GetFontSize (float Ratio)
	{
		// The result is the shorter screen side divided by Ratio, truncated to an int.
		return (int)(Mathf.Min (Screen.width, Screen.height) / Ratio);
	}

	public virtual int GetHeight (int value)
	{
		// Both steps use integer math and truncate. Example with a 720-pixel-high screen: 130 *
		// 100 / 480 = 27, then 720 * 27 / 100 = 194.
		int percent = value * 100 / 480;
		return (Screen.height * percent) / 100;
	}

	public virtual int GetWidth (float value)
	{
		// Float math keeps the fraction until the final cast. Example with a 1280-pixel-wide
		// screen: 60 gives 7.5 percent, and 1280 * 7.5 / 100 = 96.
		float percent = value * 100 / 800;
		return (int)((Screen.width * percent) / 100);
	}


	public virtual IEnumerator  Load ()
	{
		// Sets a large Android activity indicator and shows it while the chosen scene loads.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		 
		// A zero-second wait still suspends the coroutine until a later frame.
		yield return new WaitForSeconds (0);
	}
}
