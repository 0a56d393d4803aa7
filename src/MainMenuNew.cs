/*
 * Runs the main menu as a state machine keyed by a string and drawn with immediate-mode GUI. Start
 * normalises the saved sound setting and makes sure several integer keys exist. OnGUI shows a
 * time-driven loading bar, then switches to the main screen. From there, buttons move between the
 * mode, level, weapon and quit screens. Before loading scenes by index, they write PlayerPrefs
 * keys such as CurrentLevel and CurrentWeapon. Update applies the mute flag to this object's audio
 * volume every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MainMenuNew : MonoBehaviour
{
	public static bool isMenuAds = true;

	/// <summary>
	/// Set from Time.time times 0.1, so it reaches 1 ten seconds after the game starts. Time.time
	/// counts from game start, not from when this scene started.
	/// </summary>
	private float progress;
	/// <summary>
	/// Holds one of loading, showMain, showMode, showLevels, showWeapons or isQuit; OnGUI tests
	/// each value in turn on every GUI event.
	/// </summary>
	private string Status = ""; // menu state (showMain, etc...)

	// Textures
	public Texture2D tittle;
	public Texture2D progressBarEmpty;      // Reference for progress bar
	public Texture2D progressBarFull;       // Reference for progress bar
	public Texture2D texPlay;
	public Texture2D texMoreApps;       // Reference for button 1
	public Texture2D texShare;     // Reference for button 2
	public Texture2D musicOn;
	public Texture2D musicOff;
	public Texture2D quitDB;       // Reference for button 3
	public Texture2D texYes;       // Reference for button 3
	public Texture2D texNo;     // Reference for button 2
	public Texture2D Game1;      // Reference for button 1
	public Texture2D Game2;
	public Texture2D transparentBG;
	public Texture2D transparentBG1;
	public Texture2D mapRuralView;
	public Texture2D mapUrbanView;
	public Texture2D mapUrbanViewLock;
	public Texture2D mapUrbanViewUnlock;
	public Texture2D mapShipYardUnlock;
	public Texture2D Weapon;
	public Texture2D sniperMode;
	public Texture2D heliMode;
	public Texture2D weaponM24;
	public Texture2D AK_47;
	public Texture2D Pistol;
	public Texture2D weaponM24Semi;
	public Texture2D weaponM24SemiLock;
	public Texture2D weaponM24SemiUnlock;
	public Texture2D backBtn;
	public Texture bg;   // Reference for background texture
	string status;
	/// <summary>
	/// Mirrors the saved Sound key; Update turns it into a volume each frame.
	/// </summary>
	bool muted;
	string sound;
	/// <summary>
	/// Scene index loaded by the weapon buttons, set by the level buttons.
	/// </summary>
	int mapNum;

	public GUISkin guiSkin;
	public AudioClip playClickSound;
	public bool unityAds = true;
	Vector2 pos;	// Position of progress bar
	Vector2 size;   // Size of progress bar
	/// <summary>
	/// Latch so the switch from loading to the main screen happens only once.
	/// </summary>
	bool ProgressTime;

	void Awake()
	{
		// Position and size are fixed from the screen size when the component wakes, so a later
		// resolution or orientation change does not move the bar.
		pos = new Vector2(Screen.width * 0.3f, Screen.height * 0.9f);
		size = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);
	}

	void Start()
	{
		// Any value other than enabled or muted, including a missing key, is treated as unmuted
		// and saved back as enabled.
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
			else if (PlayerPrefs.GetString("Sound") == "muted")
			{
				muted = true;
			}
		}
		// Writing each integer back as itself stores an explicit 0 on first run, because GetInt
		// returns 0 for a missing key. Existing values are left unchanged.
		PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("Map2Status", PlayerPrefs.GetInt("Map2Status"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("Weapon2Status", PlayerPrefs.GetInt("Weapon2Status"));
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("CurrentWeapon", PlayerPrefs.GetInt("CurrentWeapon"));
		PlayerPrefs.Save();
		Status = "loading";
		print("Loading is start");
		PlayerPrefs.SetInt("banners", 1);

	}


	void Update()
	{
		{
			// Update sets the volume every frame, so the volume always follows the mute flag even
			// after a GUI handler sets it directly.
			progress = Time.time * 0.1f;

			if (muted == false)
			{
				audio.volume = 0.8f;
			}
			else if (muted == true)
			{
				audio.volume = 0;
			}
		}

	}

	void OnGUI()
	{
		{
			if (Status == "loading")
			{

				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
				// The x offset is fixed at 450 pixels and not scaled to the screen; the height is
				// the width times 0.615 to keep the image's proportions.
				GUI.DrawTexture(new Rect(450, Screen.height * 0.3f, Screen.width * 0.5f, Screen.width * 0.5f * 0.615f), tittle);
				GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);	// Creation of empty progress bar 
				// The clamp stops the fill at full width; e.g. at 5 seconds progress is 0.5 and
				// the bar is half full.
				GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01(progress), size.y), progressBarFull); // Creation of full progress bar
			}
			// After 10 seconds this switches to the main screen, and the main screen is drawn
			// later in this same event.
			if (progress > 1 && !ProgressTime)
			{
				print("MainMenu is for me also");
				Status = "showMain";
				ProgressTime = true;
				new WaitForSeconds(1);
				PlayerPrefs.SetInt("unity", 1);

			}
		}
		{
			GUI.skin = guiSkin;

			if (Status == "showMain")
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
				GUI.DrawTexture(new Rect(440, Screen.height * 0.3f, Screen.width * 0.4f, Screen.width * 0.45f * 0.615f), tittle);




				// The x position is 0.85w minus 0.145w, so this 0.29w-wide button is centred at
				// 85% of the width. Its height is the width times 0.31.
				if (GUI.Button(new Rect((Screen.width * 0.85f - Screen.width * 0.145f), (Screen.height * 0.42f), (Screen.width * 0.29f), (Screen.width * 0.29f * 0.31f)), texPlay, guiSkin.customStyles[0]))
				{ 
					print("Play and show Mode");
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Status = "showMode";
					PlayerPrefs.SetInt("admob", 1);

				}
				// Opens a store search page through the platform URL handler.
				if (GUI.Button(new Rect((Screen.width * 0.85f - Screen.width * 0.1f), (Screen.height * 0.71f), (Screen.width * 0.2f), (Screen.width * 0.2f * 0.31f)), texMoreApps, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.OpenURL("market://search?q=pub:IxreRo");
				}
				if (GUI.Button(new Rect((Screen.width * 0.85f - Screen.width * 0.1f), (Screen.height * 0.58f), (Screen.width * 0.2f), (Screen.width * 0.2f * 0.31f)), texShare, guiSkin.customStyles[0]))
				{
				}
				// Shows the icon for the current state. Pressing it mutes, pauses the
				// AudioListener for the whole game, and saves the choice right away.
				if (muted == false)
				{
					if (GUI.Button(new Rect((Screen.width * 0.9f), (Screen.height * 0.15f), (Screen.width * 0.12f), (Screen.height * 0.12f)), musicOn, guiSkin.customStyles[0]))
					{
						audio.volume = 0;
						muted = true;
						AudioListener.pause = true;
						PlayerPrefs.SetString("Sound", "muted");
						PlayerPrefs.Save();
					}

				}
				else if (muted == true)
				{
					// Reverse of the branch above: it restores volume, unpauses the listener and
					// saves enabled.
					if (GUI.Button(new Rect((Screen.width * 0.9f), (Screen.height * 0.15f), (Screen.width * 0.12f), (Screen.height * 0.12f)), musicOff, guiSkin.customStyles[0]))
					{
						audio.volume = 0.8f;
						AudioListener.pause = false;
						muted = false;
						PlayerPrefs.SetString("Sound", "enabled");
						PlayerPrefs.Save();
					}
				}

				// Escape counts once a press: in the frame it goes down, and in that frame's repaint
				// only, as OnGUI runs for each GUI event.
				if (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint)
				{
					print("Quit for escape");
					// Only the unity key is written here; the Sound key keeps its saved value.
					PlayerPrefs.SetInt("unity", 1);
					Status = "isQuit";
					audio.volume = 0;
					muted = true;
					PlayerPrefs.Save();
				}
			}
			if (Status == "showMode")
			{
				GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), transparentBG);
				// GetKeyDown is true for the whole frame, and OnGUI can run several times per
				// frame, so Escape is taken in the repaint only; each back step moves one level.
				if (GUI.Button(new Rect((Screen.width * 0.025f), (Screen.height * 0f), (Screen.width * 0.1f), (Screen.height * 0.075f)), backBtn, guiSkin.customStyles[0]) || (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint))
				{
					Status = "showMain";
				}
				// Sniper mode goes to the level screen; heli mode loads scene 5 directly.
				if (GUI.Button(new Rect((Screen.width * 0.62f), (Screen.height * 0.2f), (Screen.width * 0.35f), (Screen.width * 0.35f * 0.45f)), sniperMode, guiSkin.customStyles[0]))
				{
					print("SniperMode");
					Status = "showLevels";
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					PlayerPrefs.SetInt("hyzap", 1);
				}
				if (GUI.Button(new Rect((Screen.width * 0.62f), (Screen.height * 0.53f), (Screen.width * 0.35f), (Screen.width * 0.35f * 0.45f)), heliMode, guiSkin.customStyles[0]))
				{
					print("HeliMode");
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.LoadLevel(5);
					PlayerPrefs.SetInt("bannersHide", 1);
				}
			}
			if (Status == "showLevels")
			{
				GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), transparentBG1);
				if (GUI.Button(new Rect((Screen.width * 0.025f), (Screen.height * 0f), (Screen.width * 0.1f), (Screen.height * 0.075f)), backBtn, guiSkin.customStyles[0]) || (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint))
				{
					Status = "showMode";
				}

				// Each map button writes CurrentLevel and loads scene 1. The lines after LoadLevel
				// still run in this call, so the bannerHide key is set as well.
				if (GUI.Button(new Rect((Screen.width * 0.63f), (Screen.height * 0.1f), (Screen.width * 0.3f), (Screen.height * 0.3f)), mapRuralView, guiSkin.customStyles[0]))
				{
					mapNum = 3;
					PlayerPrefs.SetInt("CurrentLevel", 2);
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.LoadLevel(1);
					PlayerPrefs.SetInt("bannerHide", 1);
				}
				if (GUI.Button(new Rect((Screen.width * 0.63f), (Screen.height * 0.35f), (Screen.width * 0.3f), (Screen.height * 0.3f)), mapUrbanViewUnlock, guiSkin.customStyles[0]))
				{
					mapNum = 4;
					PlayerPrefs.SetInt("CurrentLevel", 3);
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.LoadLevel(1);
					PlayerPrefs.SetInt("bannerHide", 1);
				}
				if (GUI.Button(new Rect((Screen.width * 0.63f), (Screen.height * 0.6f), (Screen.width * 0.3f), (Screen.height * 0.3f)), mapShipYardUnlock, guiSkin.customStyles[0]))
				{
					mapNum = 5;
					PlayerPrefs.SetInt("CurrentLevel", 4);
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					Application.LoadLevel(1);
					PlayerPrefs.SetInt("bannerHide", 1);
				}
				// Drawn only once Map2Status is 1. It comes after the three map buttons, so it
				// paints over the area they share.
				if (PlayerPrefs.GetInt("Map2Status") == 1)
				{
					if (GUI.Button(new Rect((Screen.width * 0.57f), (Screen.height * 0.4f), (Screen.width * 0.35f), (Screen.height * 0.4f)), mapUrbanView, guiSkin.customStyles[0]))
					{
						mapNum = 5;
						PlayerPrefs.SetInt("CurrentLevel", 5);
						AudioSource.PlayClipAtPoint(playClickSound, transform.position);
						Application.LoadLevel(1);
						PlayerPrefs.SetInt("bannerHide", 1);
					}
				}

			}

			// Weapon buttons write CurrentWeapon (3 pistol, 1 M24, 2 AK-47), save it, start the
			// activity indicator, and load the scene stored in mapNum.
			if (Status == "showWeapons")
			{
				GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), transparentBG);

				GUI.DrawTexture(new Rect((Screen.width * 0.375f), (Screen.height * 0.1f), (Screen.width * 0.25f), (Screen.height * 0.1f)), Weapon);

				if (GUI.Button(new Rect((Screen.width * 0.025f), (Screen.height * 0f), (Screen.width * 0.1f), (Screen.height * 0.075f)), backBtn, guiSkin.customStyles[0]))
				{
					Status = "showLevels";
				}
				if (GUI.Button(new Rect((Screen.width * 0.11f), (Screen.height * 0.25f), (Screen.width * 0.28f), (Screen.height * 0.28f)), Pistol, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					PlayerPrefs.SetInt("CurrentWeapon", 3);
					PlayerPrefs.Save();
					StartCoroutine(showLoadingLevels());
					Application.LoadLevel(mapNum);

				}
				if (GUI.Button(new Rect((Screen.width * 0.61f), (Screen.height * 0.25f), (Screen.width * 0.28f), (Screen.height * 0.28f)), weaponM24, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					PlayerPrefs.SetInt("CurrentWeapon", 1);
					PlayerPrefs.Save();
					StartCoroutine(showLoadingLevels());
					Application.LoadLevel(mapNum);
				}
				if (GUI.Button(new Rect((Screen.width * 0.11f), (Screen.height * 0.55f), (Screen.width * 0.28f), (Screen.height * 0.28f)), AK_47, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					PlayerPrefs.SetInt("CurrentWeapon", 2);
					PlayerPrefs.Save();
					StartCoroutine(showLoadingLevels());
					Application.LoadLevel(mapNum);
				}

				// The && short-circuits, so the unlock button is drawn only while Weapon2Status is
				// 0. Pressing it with 2000 cash sets the status to 1 and leaves 500.
				if (PlayerPrefs.GetInt("TotalCash") >= 1500)
				{
					if (PlayerPrefs.GetInt("Weapon2Status") == 0 && GUI.Button(new Rect((Screen.width * 0.61f), (Screen.height * 0.55f), (Screen.width * 0.28f), (Screen.height * 0.28f)), weaponM24SemiUnlock, guiSkin.customStyles[0]))
					{
						PlayerPrefs.SetInt("Weapon2Status", 1);
						PlayerPrefs.Save();
						PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 1500);
						PlayerPrefs.Save();

					}
				}
				else
				{
					// Below 1500 cash the locked texture is shown as a button that does nothing.
					if (PlayerPrefs.GetInt("Weapon2Status") == 0 && GUI.Button(new Rect((Screen.width * 0.61f), (Screen.height * 0.55f), (Screen.width * 0.28f), (Screen.height * 0.28f)), weaponM24SemiLock, guiSkin.customStyles[0]))
					{

					}
				}

				// Once unlocked, the same slot shows the usable weapon button instead.
				if (PlayerPrefs.GetInt("Weapon2Status") == 1 && GUI.Button(new Rect((Screen.width * 0.61f), (Screen.height * 0.55f), (Screen.width * 0.28f), (Screen.height * 0.28f)), weaponM24Semi, guiSkin.customStyles[0]))
				{
					AudioSource.PlayClipAtPoint(playClickSound, transform.position);
					PlayerPrefs.SetInt("CurrentWeapon", 2);
					PlayerPrefs.Save();
					StartCoroutine(showLoadingLevels());
					Application.LoadLevel(mapNum);
				}

			}

			// Choosing No here brings back the saved sound choice, since pressing Escape muted it
			// in memory only on the way in.
			if (Status == "isQuit")
			{

				GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), quitDB);

				if (GUI.Button(new Rect((Screen.width * 0.7f), (Screen.height * 0.6f), (Screen.width * 0.29f), (Screen.width * 0.29f * 0.31f)), texNo, guiSkin.customStyles[0]))
				{
					Status = "showMain";
					// Volume goes back to 0.8 here; if the saved choice is muted, Update drops it
					// to zero on the next frame.
					audio.volume = 0.8f;
					muted = PlayerPrefs.GetString("Sound") == "muted";
					PlayerPrefs.SetString("Sound", muted ? "muted" : "enabled");
					PlayerPrefs.Save();
					print("No And go Mian");
				}
				if (GUI.Button(new Rect((Screen.width * 0.7f), (Screen.height * 0.45f), (Screen.width * 0.29f), (Screen.width * 0.29f * 0.31f)), texYes, guiSkin.customStyles[0]))
				{
					// Closes the application on platforms that support quitting.
					Application.Quit();
				}
			}
		}

	}
	/// <summary>
	/// Shows the large Android-style activity indicator and stops it after five seconds.
	/// </summary>
	public IEnumerator showLoadingLevels()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();

		yield return new WaitForSeconds(5);
		Handheld.StopActivityIndicator();

	}


}
