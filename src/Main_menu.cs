/*
 * Drives the title scene's menu as a set of boolean screen flags, which OnGUI reads on every GUI
 * event in a fixed priority order, drawing the first screen whose flag is set. Start restores
 * saved player names and country indices from PlayerPrefs into Global, then launches
 * splash_then_menu. That coroutine holds the splash screen, starts background music if allowed and
 * switches to the main menu. Buttons move between screens by setting one flag and clearing
 * another: practice goes to an info screen and then loads the Play scene. Play walks through two
 * name entries and two country picks to a versus screen before loading Play, and Escape in Update
 * raises the quit dialog.
 */
using UnityEngine;
using System.Collections;

public class main_menu : MonoBehaviour {
	
	/// <summary>
	/// Layout size that every Rect below is written in; OnGUI scales it to the real screen.
	/// </summary>
	private float native_width = 1280;	
	private float native_height = 800;
	
	public GUIStyle sound_on;
	public GUIStyle sound_off;
	
	public GUIStyle music_on;
	public GUIStyle music_off;
	
	public GUIStyle help;

	public GUIStyle btn_practice;
	public GUIStyle btn_play; 
	public GUIStyle btn_privacy; 
	
	public GUIStyle yes;
	public GUIStyle no;
	
	public GUIStyle close;
	
	public GUIStyle  labelStyle;
	
	public  GUIStyle  aus;
	public  GUIStyle  bel;
	public  GUIStyle  bra;
	public  GUIStyle  chi;
	public  GUIStyle  eng;
	public  GUIStyle  ger;
	public  GUIStyle  ire;
	public  GUIStyle  sco;
	public  GUIStyle  thi;
	public  GUIStyle  wal;
	
	public  Texture pbg;	
	public  Texture bg;
	public  Texture obg;
	public  Texture quit_bg;
	public  Texture help_bg;
	public  Texture lod;
	public  Texture splash;
	public  Texture dark;
	 
	public  Texture kpp;

	public  Texture[] flags = new Texture[10];
	public  GUIStyle tbox1;
	public  GUIStyle tbox2;
	
	public GUIStyle next;
	

	/// <summary>
	/// Screen flags, tested by OnGUI in the order issplash, ishelp, isplay, isquit, pinfo, nam1,
	/// c1, nam2, c2, vs, so a flag earlier in that list hides any later one that is still set.
	/// </summary>
	private bool ishelp=false;
	private bool isplay=false;
	private bool isquit=false;
	private bool issplash=false;
	private bool kala=false;
	private bool loading=false;
	private bool pinfo=false;
	 
	 
	private bool nam1 = false;
	private bool nam2 = false;
	private bool c1 = false;
	private bool c2 = false;
	
	private  bool vs = false;

	
	public AudioClip bg_music;
	public AudioClip click_sound;
		// Use this for initialization

	public void Start () {


		// WaitForSeconds in splash_then_menu runs on scaled time, so if the scene were entered
		// with timeScale at 0 the splash would never end without this reset.
		Time.timeScale=1;
		
		// GetString falls back to an empty string and GetInt to 0 when no key is saved, so a first
		// run starts with blank names and both players on flag index 0.
		Global.name1 = PlayerPrefs.GetString("p1n",string.Empty);
		Global.name2 = PlayerPrefs.GetString("p2n",string.Empty);
		
		Global.p1 = PlayerPrefs.GetInt("p1c");
		Global.p2 = PlayerPrefs.GetInt("p2c");
		 
		
		// The splash flag is set only on this path; otherwise every flag stays false until
		// splash_then_menu sets isplay.
		if(Controller.splash == false)
		{
			issplash=true;
			isplay=false;
			ishelp=false; 
			isquit=false; 
		} 
		 
		// A coroutine runs up to its first yield inside this call, so on the path with no wait the
		// menu flags are already set before the first OnGUI.
		StartCoroutine_Auto(splash_then_menu());
		
		Handheld.StopActivityIndicator();
	 
	}
	
	/// <summary>
	/// Keeps the splash up for 2 seconds, sends the splash message, waits half a second more, then
	/// hands over to the main menu; when Controller.splash is true both waits are skipped.
	/// </summary>
	public IEnumerator splash_then_menu()
	{	
		if(Controller.splash == false)
		{
			yield return new WaitForSeconds(2);	
			// DontRequireReceiver makes the call do nothing, rather than log an error, when no
			// component on this object has the method.
			gameObject.SendMessage("ShowSplashAd",SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.5f);	
		}
		else
		{
			gameObject.SendMessage("ShowUCAd",SendMessageOptions.DontRequireReceiver);
		}
	
		
		// Music preference 0 means on, and 0 is also the unsaved default, so music plays on first
		// launch.
		if(PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
		}
		
		
	
		issplash = false;
		isplay=true;
		ishelp=false; 
		isquit=false; 
	
	}
	
	
	// Update is called once per frame
	public void Update () 
	{
	
		// Escape is also the Android back button; the flags of the screen underneath stay set, and
		// choosing No shows the menu because isplay is tested before them.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			issplash=false;
			isplay=false;
			ishelp=false; 
			isquit=true; 
		}
		  
	}
	
	
	 
	public void OnGUI ()
	{
		 // Depth 1 draws this GUI behind other OnGUI scripts that use a lower depth.
		 GUI.depth = 1;
		 
		 // Example: on a 1920 x 1080 screen rx is 1.5 and ry is 1.35, so the 1280 x 800 layout
		 // fills the screen, stretched unevenly when the aspect ratio differs.
		 float rx = Screen.width / native_width;
		 float ry = Screen.height / native_height;
		 
		 GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0),  Quaternion.identity,new Vector3 (rx, ry, 1) );	
		
		if(issplash)
		GUI.DrawTexture(new Rect(0,0,native_width,native_height),splash);
		else if(ishelp)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.DrawTexture(new Rect(250,250,800,480 ),help_bg);
			if(GUI.Button(new Rect(965,250,85,85),"",close))
			{
				// Sound preference 0 means clicks are on, the convention used for every click in
				// this method.
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				isplay=true;
				ishelp=false;
				isquit = false;
				pinfo = false;
			}
		} 
		else if(isplay)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			
			if(GUI.Button(new Rect(453,240,350,95),"",btn_practice))
			{
					if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
			
				gameObject.SendMessage("ShowAdMobAd",SendMessageOptions.DontRequireReceiver);
					// Mode 0 marks this practice path; the two-player path below sets 1.
					Global.mode = 0;
					isplay=false;
					pinfo=true;
			}
			if(GUI.Button(new Rect(453,345,350,95),"",btn_play))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
			 
				gameObject.SendMessage("ShowAdMobAd",SendMessageOptions.DontRequireReceiver);
					Global.mode = 1;
					isplay=false;
					nam1 = true;
	
					 
	 
			}
			
			if(GUI.Button(new Rect(453,450,350,95),"",btn_privacy))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
			
				Application.OpenURL ("http://games.example/privacy.html");
				issplash=false;
				isplay=true;
	 
			}
			
			// Only one of the two music buttons is drawn at a time, chosen by the saved
			// preference; tapping it flips the preference and stops or restarts the loop at once.
			if(PlayerPrefs.GetInt("music") == 0)
			{
			if(GUI.Button(new Rect(434,570,122,100),"",music_on))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				PlayerPrefs.SetInt("music",1);
				audio.Stop();
			}
			}
			else
			{
			if(GUI.Button(new Rect(434,570,122,100),"",music_off))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				PlayerPrefs.SetInt("music",0);
				audio.loop = true;
				audio.clip = bg_music;
				audio.Play();
			}
			}
			
			
			if(PlayerPrefs.GetInt("sound") == 0)
			{
			if(GUI.Button(new Rect(580,570,122,100),"",sound_on))
			{
				PlayerPrefs.SetInt("sound",1);
			}
			}
			else
			{
			if(GUI.Button(new Rect(580,570,122,100),"",sound_off))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				PlayerPrefs.SetInt("sound",0);
			}
			}
			
			
			
			
			if(GUI.Button(new Rect(726,570,122,100),"",help))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				gameObject.SendMessage("ShowHSCAd",SendMessageOptions.DontRequireReceiver);
				issplash=false;
				isplay=false;
				ishelp=true; 
				isquit = false;
			}
		}
		else if(isquit)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			gameObject.SendMessage("ShowHSCAd",SendMessageOptions.DontRequireReceiver);
			 
			GUI.DrawTexture(new Rect(230,250,800,400 ),quit_bg);
			// Yes quits without a click sound; Application.Quit has no effect in the editor.
			if(GUI.Button(new Rect(300,530,250,90),"",yes))
			Application.Quit();
			if(GUI.Button(new Rect(720,530,250,90),"",no))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(click_sound);
				
				isplay=true;
				ishelp=false;
				isquit=false;
				pinfo = false;
			}
		}
		else if(pinfo)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),pbg);  
			
			if(GUI.Button(new Rect(512,550,250,100),"",next))
			{
				gameObject.SendMessage("ShowUHCAd",SendMessageOptions.DontRequireReceiver);
				Application.LoadLevel("Play");	
			}
		}
		else if(nam1)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);  
			// TextField returns the edited text on every GUI event, so writing it back to
			// Global.name1 is what keeps the typing.
			Global.name1 =  GUI.TextField (new Rect(190, 300, 900, 200), Global.name1, tbox1);
			
			// Next appears only once the name has at least 3 characters; longer names are cut to 9
			// before saving, e.g. abcdefghijk becomes abcdefghi.
			if(Global.name1.Length > 2)
			{
				if(GUI.Button(new Rect(512,550,250,100),"",next))
				{
					if(Global.name1.Length > 9)
					Global.name1 = Global.name1.Substring(0,9);
					
					gameObject.SendMessage("ShowStartAppAd",SendMessageOptions.DontRequireReceiver);
					// Saved so that Start restores this name the next time the menu loads.
					PlayerPrefs.SetString("p1n",Global.name1);
					c1 = true;
					nam1 = false;
				}
			} 
		}
		else if(c1)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);  
			GUI.Label(new Rect(0,100,native_width,100),"Select " + Global.name1 + " Country...",labelStyle);
			
			// Each button stores its index into flags, not its grid position; the two orders
			// differ, e.g. the second button stores 4.
			if(GUI.Button(new Rect(35,220,180,180),"",aus))
			{
				Global.p1 = 0;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(285,220,180,180),"",eng))
			{
				Global.p1 = 4;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(535,220,180,180),"",chi))
			{
				Global.p1 = 3;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(785,220,180,180),"",sco))
			{
				Global.p1 = 7;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(1035,220,180,180),"",wal))
			{
				Global.p1 = 9;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(35,420,212,180),"",bel))
			{
				Global.p1 = 1;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(285,420,180,180),"",thi))
			{
				Global.p1 = 8;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(535,420,180,180),"",ire))
			{
				Global.p1 = 6;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(785,420,180,180),"",ger))
			{
				Global.p1 = 5;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(1035,420,180,180),"",bra))
			{
				Global.p1 = 2;
				nam2 = true;
				c1 = false;
			}
		}
		else if(nam2)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);  
			Global.name2 =  GUI.TextField (new Rect(190, 300, 900, 200), Global.name2, tbox2);
			
			if(Global.name2.Length > 2)
			{
				if(GUI.Button(new Rect(512,550,250,100),"",next))
				{
					
					if(Global.name2.Length > 9)
					Global.name2 = Global.name2.Substring(0,9);
					
					gameObject.SendMessage("ShowUHCAd",SendMessageOptions.DontRequireReceiver);
					
					PlayerPrefs.SetString("p2n",Global.name2);
					c2 = true;
					nam2 = false;
				}
			}
		}
		else if(c2)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);  
			GUI.Label(new Rect(0,100,native_width,100),"Select " + Global.name2 + " Country...",labelStyle);
			
			// Same indices as the first player's grid; any choice moves on to the versus screen.
			if(GUI.Button(new Rect(35,220,180,180),"",aus))
			{
				Global.p2 = 0;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(285,220,180,180),"",eng))
			{
				Global.p2 = 4;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(535,220,180,180),"",chi))
			{
				Global.p2 = 3;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(785,220,180,180),"",sco))
			{
				Global.p2 = 7;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(1035,220,180,180),"",wal))
			{
				Global.p2 = 9;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(35,420,180,180),"",bel))
			{
				Global.p2 = 1;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(285,420,180,180),"",thi))
			{
				Global.p2 = 8;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(535,420,180,180),"",ire))
			{
				Global.p2 = 6;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(785,420,180,180),"",ger))
			{
				Global.p2 = 5;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(1035,420,180,180),"",bra))
			{
				Global.p2 = 2;
				vs = true;
				c2 = false;
			}
		}
		else if(vs)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);  
			
			
		 	// Global.p1 and Global.p2 index the 10-entry flags array, so they must stay between 0
		 	// and 9.
		 	GUI.DrawTexture(new Rect(300,254,256,256),flags[Global.p1]);
			GUI.DrawTexture(new Rect(715,254,256,256),flags[Global.p2]);
			 
			 
			// This label spans the whole layout, so labelStyle's alignment decides where VS
			// appears.
			GUI.Label(new Rect(0,0,native_width,native_height),"VS",labelStyle);
			GUI.Label(new Rect(180,550,420,100), Global.name1,labelStyle);
			GUI.Label(new Rect(680,550,420,100), Global.name2,labelStyle);
			 
			
			
			if(GUI.Button(new Rect(550,550,200,100),"",next))
			{
				gameObject.SendMessage("ShowAdMobAd",SendMessageOptions.DontRequireReceiver);
					
				Application.LoadLevel("Play");
			}
		}
		
		
		// Drawn after the screen chain, this overlay covers whichever screen was drawn, with lod
		// centred by subtracting half its size from the layout centre, e.g. a texture 256 wide
		// starts at x 512.
		if(loading)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.DrawTexture(new Rect(native_width/2 - (lod.width/2),native_height/2- (lod.height/2), lod.width,lod.height),lod);
		}
		
		
		
	}
}
