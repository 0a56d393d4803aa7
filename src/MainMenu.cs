/*
 * Runs the front-end menu as an immediate-mode GUI. OnGUI draws one of three screens (main, map
 * choice, weapon choice), picked by the showMain, showLevels and showWeapons flags, and draws a
 * quit dialog and a cash readout on top. Button handlers flip those flags to move between screens.
 * The chosen map sets mapNum, which becomes the scene index loaded once a weapon is picked.
 * Progress lives in PlayerPrefs: TotalCash pays for unlocking map 2 and weapon 2, Map2Status and
 * Weapon2Status keep those unlocks, and CurrentWeapon records the chosen gun.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public Texture2D texMainBG;
	public Texture2D texPlay;
	public Texture2D texMoreApps;
	public Texture2D texShare;
	public Texture2D musicOn;
	public Texture2D musicOff;
	public Texture2D quitDB;
	public Texture2D texYes;
	public Texture2D texNo;
	public Texture2D transparentBG;
	public Texture2D texMapBG;
	public Texture2D mapRuralView;
	public Texture2D mapUrbanView;
	public Texture2D mapUrbanViewLock;
	public Texture2D mapUrbanViewUnlock;
	public Texture2D texWeaponBG;
	public Texture2D weaponM24;
	public Texture2D weaponM24Semi;
	public Texture2D weaponM24SemiLock;
	public Texture2D weaponM24SemiUnlock;
	public Texture2D backBtn;
	public Texture2D texCash;
	/// <summary>
	/// True while the quit dialog is open; it hides the main screen's buttons and the cash readout.
	/// </summary>
	public bool isQuit;
	public bool showMain = true;
	public bool showLevels;
	public bool showWeapons;
	public bool muted;
	public string sound;
	/// <summary>
	/// Scene build index loaded after a weapon is picked: 1 for the rural map, 2 for the urban map,
	/// and 0 until a map button is clicked.
	/// </summary>
	public int mapNum;
	public static bool isMenuAds = true;
	public GUISkin guiSkin;
	public AudioClip playClickSound;
	
	public virtual void Start()
	{
		if (isMenuAds)
		{
			isMenuAds = false;
		}
		// Any Sound value other than the two known strings, as on first launch, is treated as
		// sound on and written back as enabled.
		if (PlayerPrefs.GetString("Sound") != "enabled" && PlayerPrefs.GetString("Sound") != "muted")
		{
			muted = false;
			PlayerPrefs.SetString("Sound", "enabled");
		}
		else
		{
			if (PlayerPrefs.GetString("Sound") == "enabled")
			{
				muted = false;
			}
			else
			{
				if (PlayerPrefs.GetString("Sound") == "muted")
				{
					muted = true;
				}
			}
		}
		// GetInt yields 0 for a missing key, so each read-and-write pair creates the key at 0 on
		// first launch and leaves existing values unchanged.
		PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("Map2Status", PlayerPrefs.GetInt("Map2Status"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("Weapon2Status", PlayerPrefs.GetInt("Weapon2Status"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("CurrentWeapon", PlayerPrefs.GetInt("CurrentWeapon"));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Applies the mute state to this object's AudioSource every frame, so a volume set elsewhere,
	/// such as in the quit dialog's No handler, is overridden on the next frame while muted is
	/// still true.
	/// </summary>
	public virtual void Update()
	{
		if (!muted)
		{
			audio.volume = 0.8f;
		}
		else
		{
			if (muted)
			{
				audio.volume = 0;
			}
		}
	}
	
	/// <summary>
	/// Positions are percentages of the screen size, so on a 1280x720 screen the Play button sits
	/// at x = 1280*39/100 = 499.2, y = 360, with size 281.6 by 64.8. Blocks draw in order, so the
	/// quit dialog, drawn after the screens, lies on top of them.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		if (showMain)
		{
			GUI.DrawTexture(new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 1), (Screen.height * 1)), texMainBG);
			if (!isQuit)
			{
				// showLevels is checked further down in this same call, so the map screen starts
				// drawing in the same pass as the click.
				if (GUI.Button(new Rect((Screen.width * 39) / 100.0f, (Screen.height * 50) / 100.0f, (Screen.width * 22) / 100.0f, (Screen.height * 9) / 100.0f), texPlay, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					showMain = false;
					showLevels = true;
				}
				if (GUI.Button(new Rect((Screen.width * 39) / 100.0f, (Screen.height * 65) / 100.0f, (Screen.width * 22) / 100.0f, (Screen.height * 9) / 100.0f), texMoreApps, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
				}
				if (GUI.Button(new Rect((Screen.width * 39) / 100.0f, (Screen.height * 80) / 100.0f, (Screen.width * 22) / 100.0f, (Screen.height * 9) / 100.0f), texShare, guiSkin.customStyles[0]))
				{
				}
				// The toggle shows the image for the current state. Besides setting this volume,
				// it pauses or resumes AudioListener, which stops or resumes all audio, and it
				// saves the choice under Sound.
				if (!muted)
				{
					if (GUI.Button(new Rect((Screen.width * 3) / 100.0f, (Screen.height * 85) / 100.0f, (Screen.width * 10) / 100.0f, (Screen.height * 10) / 100.0f), musicOn, guiSkin.customStyles[0]))
					{
						audio.volume = 0;
						muted = true;
						AudioListener.pause = true;
						PlayerPrefs.SetString("Sound", "muted");
						PlayerPrefs.Save();
					}
				}
				else
				{
					if (muted)
					{
						if (GUI.Button(new Rect((Screen.width * 3) / 100.0f, (Screen.height * 85) / 100.0f, (Screen.width * 10) / 100.0f, (Screen.height * 10) / 100.0f), musicOff, guiSkin.customStyles[0]))
						{
							audio.volume = 0.8f;
							AudioListener.pause = false;
							muted = false;
							PlayerPrefs.SetString("Sound", "enabled");
							PlayerPrefs.Save();
						}
					}
				}
				print(muted);
				// Escape is read only while the main screen shows and the dialog is closed. It
				// mutes in memory only and leaves the Sound key as it was.
				if (Input.GetKey(KeyCode.Escape))
				{
					isQuit = true;
					audio.volume = 0;
					muted = true;
					PlayerPrefs.Save();
				}
			}
		}
		if (showLevels)
		{
			GUI.DrawTexture(new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 1), (Screen.height * 1)), texMapBG);
			if (GUI.Button(new Rect((Screen.width * 5) / 100.0f, (Screen.height * 91.5f) / 100.0f, (Screen.width * 10) / 100.0f, (Screen.height * 7.5f) / 100.0f), backBtn, guiSkin.customStyles[0]))
			{
				showMain = true;
				showLevels = false;
			}
			if (GUI.Button(new Rect((Screen.width * 8) / 100.0f, (Screen.height * 25) / 100.0f, (Screen.width * 40) / 100.0f, (Screen.height * 55) / 100.0f), mapRuralView, guiSkin.customStyles[0]))
			{
				showWeapons = true;
				showLevels = false;
				mapNum = 1;
				AudioSource.PlayClipAtPoint(playClickSound, transform.position);
			}
			// With at least 3000 cash and Map2Status 0, the unlock image acts as a buy button.
			// Clicking it sets the status to 1 and deducts 3000, so 4500 leaves 1500. Below 3000,
			// only the locked image is drawn. Once the status is 1, the check below draws the
			// playable map button, already in the pass that made the purchase.
			if (PlayerPrefs.GetInt("TotalCash") >= 3000)
			{
				if (PlayerPrefs.GetInt("Map2Status") == 0 && GUI.Button(new Rect((Screen.width * 58) / 100.0f, (Screen.height * 25) / 100.0f, (Screen.width * 40) / 100.0f, (Screen.height * 55) / 100.0f), mapUrbanViewUnlock, guiSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Map2Status", 1);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 3000);
					PlayerPrefs.Save();
				}
			}
			else
			{
				if (PlayerPrefs.GetInt("Map2Status") == 0 && GUI.Button(new Rect((Screen.width * 58) / 100.0f, (Screen.height * 25) / 100.0f, (Screen.width * 40) / 100.0f, (Screen.height * 55) / 100.0f), mapUrbanViewLock, guiSkin.customStyles[0]))
				{
				}
			}
			if (PlayerPrefs.GetInt("Map2Status") == 1 && GUI.Button(new Rect((Screen.width * 58) / 100.0f, (Screen.height * 25) / 100.0f, (Screen.width * 40) / 100.0f, (Screen.height * 55) / 100.0f), mapUrbanView, guiSkin.customStyles[0]))
			{
				showWeapons = true;
				showLevels = false;
				mapNum = 2;
				AudioSource.PlayClipAtPoint(playClickSound, transform.position);
			}
		}
		if (showWeapons)
		{
			GUI.DrawTexture(new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 1), (Screen.height * 1)), texWeaponBG);
			if (GUI.Button(new Rect((Screen.width * 5) / 100.0f, (Screen.height * 91.5f) / 100.0f, (Screen.width * 10) / 100.0f, (Screen.height * 7.5f) / 100.0f), backBtn, guiSkin.customStyles[0]))
			{
				showLevels = true;
				showWeapons = false;
			}
			// Picking a weapon saves CurrentWeapon, starts the loading indicator and loads the
			// scene whose build index is mapNum.
			if (GUI.Button(new Rect((Screen.width * 10) / 100.0f, (Screen.height * 30) / 100.0f, (Screen.width * 35) / 100.0f, (Screen.height * 70) / 100.0f), weaponM24, guiSkin.customStyles[0]))
			{
				AudioSource.PlayClipAtPoint(playClickSound, transform.position);
				PlayerPrefs.SetInt("CurrentWeapon", 1);
				PlayerPrefs.Save();
				StartCoroutine(showLoadingLevels());
				Application.LoadLevel(mapNum);
			}
			// Weapon 2 follows the same unlock rule as map 2, at a price of 1500 and keyed by
			// Weapon2Status.
			if (PlayerPrefs.GetInt("TotalCash") >= 1500)
			{
				if (PlayerPrefs.GetInt("Weapon2Status") == 0 && GUI.Button(new Rect((Screen.width * 55) / 100.0f, (Screen.height * 30) / 100.0f, (Screen.width * 35) / 100.0f, (Screen.height * 70) / 100.0f), weaponM24SemiUnlock, guiSkin.customStyles[0]))
				{
					PlayerPrefs.SetInt("Weapon2Status", 1);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 1500);
					PlayerPrefs.Save();
				}
			}
			else
			{
				if (PlayerPrefs.GetInt("Weapon2Status") == 0 && GUI.Button(new Rect((Screen.width * 55) / 100.0f, (Screen.height * 30) / 100.0f, (Screen.width * 35) / 100.0f, (Screen.height * 70) / 100.0f), weaponM24SemiLock, guiSkin.customStyles[0]))
				{
				}
			}
			if (PlayerPrefs.GetInt("Weapon2Status") == 1 && GUI.Button(new Rect((Screen.width * 55) / 100.0f, (Screen.height * 30) / 100.0f, (Screen.width * 35) / 100.0f, (Screen.height * 70) / 100.0f), weaponM24Semi, guiSkin.customStyles[0]))
			{
				AudioSource.PlayClipAtPoint(playClickSound, transform.position);
				PlayerPrefs.SetInt("CurrentWeapon", 2);
				PlayerPrefs.Save();
				StartCoroutine(showLoadingLevels());
				Application.LoadLevel(mapNum);
			}
		}
		if (isQuit)
		{
			GUI.DrawTexture(new Rect((Screen.width * 0), (Screen.height * 0), (Screen.width * 1), (Screen.height * 1)), transparentBG);
			GUI.DrawTexture(new Rect((Screen.width * 25) / 100.0f, (Screen.height * 35) / 100.0f, (Screen.width * 50) / 100.0f, (Screen.height * 30) / 100.0f), quitDB);
			// Choosing No brings back the sound choice saved before Escape muted it in memory.
			if (GUI.Button(new Rect((Screen.width * 37.5f) / 100.0f, (Screen.height * 46) / 100.0f, (Screen.width * 25) / 100.0f, (Screen.height * 25) / 100.0f), texNo, guiSkin.customStyles[0]))
			{
				isQuit = false;
				audio.volume = 0.8f;
				muted = PlayerPrefs.GetString("Sound") == "muted";
				PlayerPrefs.SetString("Sound", muted ? "muted" : "enabled");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect((Screen.width * 37.5f) / 100.0f, (Screen.height * 58) / 100.0f, (Screen.width * 25) / 100.0f, (Screen.height * 25) / 100.0f), texYes, guiSkin.customStyles[0]))
			{
				Application.Quit();
			}
		}
		// The cash readout shows on every screen except while the quit dialog is open. It reads
		// TotalCash on each pass, so purchases show at once.
		if (!isQuit)
		{
			GUI.DrawTexture(new Rect((Screen.width * 78) / 100.0f, 0, (Screen.width * 12) / 100.0f, (Screen.height * 15) / 100.0f), texCash);
			GUI.Label(new Rect((Screen.width * 90) / 100.0f, (Screen.height * 6) / 100.0f, (Screen.width * 10) / 100.0f, (Screen.height * 5) / 100.0f), "$ " + PlayerPrefs.GetInt("TotalCash"), guiSkin.customStyles[2]);
		}
	}
	
	/// <summary>
	/// Shows the large device activity indicator, keeps it for five seconds of scaled game time,
	/// then stops it.
	/// </summary>
	public virtual IEnumerator showLoadingLevels()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(5);
		Handheld.StopActivityIndicator();
	}
	
}
