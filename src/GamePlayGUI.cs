/*
 * Draws the in-game touch HUD with Unity's immediate-mode GUI and runs a small state machine over
 * the shared static gameState. PLAY shows the control buttons, while PAUSED, FAILED and COMPLETED
 * each show a full-screen dialog with resume, restart or home buttons. Each OnGUI pass first
 * checks the weapon script: an empty target list marks the mission done and saves level progress
 * to PlayerPrefs, and zero health switches to FAILED and stops time. Start must run before the
 * first OnGUI, because it caches the screen size, builds the button rectangles and loads every
 * button texture from Resources. Update only advances the two timers that animate the completion
 * banner.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePlayGUI : MonoBehaviour
{
    public Helicopter_Script HelicopterScript;

    public Helicopter_Weapon_Script HelicopterWeaponScript;

    /// <summary>
    /// Screen width and height are cached once in Start, and every rectangle below scales from
    /// them, so a resolution change after Start does not move the buttons.
    /// </summary>
    private float w;

    private float h;

    /// <summary>
    /// Start places this at x = 87% of width and y = h - w*0.25, so the height offset depends on
    /// width. At 1280x720 that gives (1113.6, 400) with a size of 128x72. The drop-bomb rectangle
    /// uses h - w*0.17, which gives y = 502.4, so the two buttons stack on the right edge.
    /// </summary>
    private Rect MissileBtnRect;

    private Rect DropBombBtnRect;

    public GUIStyle ForwardBtnStyle;

    public GUIStyle BackwardBtnStyle;

    public GUIStyle GunBtnStyle;

    public GUIStyle MissileBtnStyle;

    public GUIStyle RocketsBtnStyle;

    public GUIStyle DropBombsBtnStyle;

    public AudioClip TargetLockedClip;

    [NonSerialized]
    public static GameStates gameState = GameStates.PLAY;

    public GUIStyle PauseBtnStyle;

    private Rect DialogBoxRect;

    public Texture2D DialogBgTex;

    public Texture2D DialogBgTex1;

    public Texture2D DialogBgTex2;

    private Texture2D AccomplishedTex;

    private Texture2D FailedTex;

    private Texture2D PausedTex;

    public GUIStyle RestartBtnStyle;

    public GUIStyle MenuBtnStyle;

    public GUIStyle ResumeBtnStyle;

    /// <summary>
    /// Set by OnGUI once no targets remain. It starts both timers in Update and enables the banner
    /// and the tap-to-finish button in GamePlayButtons.
    /// </summary>
    private bool MissionCompleted;

    private float MissionCmpltTimer;

    private Texture2D MissionCompleteTex;

    private Texture2D TapToFinishTex;

    public GUIStyle TransparentStyle;

    private float TapTimer;

    /// <summary>
    /// TapTimer cycles from 0 to 0.8 seconds, and the tap hint is visible only for the first 0.4 of
    /// each cycle, which makes it blink.
    /// </summary>
    private float TapTimerDelay = 0.4f;

    /// <summary>
    /// Read from AppLevelData.HelicoptersRank for the player's helicopter. Rank 2 adds the
    /// drop-bombs button, and ranks 3 and 4 add both the drop-bombs and the missile buttons.
    /// </summary>
    private int HelicopterRank;

    /// <summary>
    /// Start resets this to false, so each loaded scene gets its own failure write.
    /// </summary>
    private bool ShowAd;

    public virtual void Start()
    {
        w = Screen.width;
        h = Screen.height;
        // Pause and failure leave Time.timeScale at 0, and the restart buttons reload the level
        // without touching it, so normal time is restored here on load.
        Time.timeScale = 1;
        gameState = GameStates.PLAY;
        ShowAd = false;
        HelicopterRank = (int)AppLevelData.HelicoptersRank[AppLevelData.PlayerHelicopter];
        MissileBtnRect = new Rect(w * 0.87f, h - w * 0.25f, w * 0.1f, h * 0.1f);
        DropBombBtnRect = new Rect(w * 0.87f, h - w * 0.17f, w * 0.1f, h * 0.1f);

        // Each style gets its Off texture for normal and its On texture for hover and active, so a
        // held button shows the lit image. The styles are assigned in the Inspector and must be
        // non-null by this point.
        ForwardBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Forward_Off");
        ForwardBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/Forward_On");
        ForwardBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/Forward_On");

        BackwardBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Backward_Off");
        BackwardBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/Backward_On");
        BackwardBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/Backward_On");

        GunBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/MachineGun_Off");
        GunBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/MachineGun_On");
        GunBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/MachineGun_On");

        RocketsBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Rockets_Off");
        RocketsBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/Rockets_On");
        RocketsBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/Rockets_On");

        DropBombsBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/DropBombs_Off");
        DropBombsBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/DropBombs_On");
        DropBombsBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/DropBombs_On");

        MissileBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Missiles_Off");
        MissileBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/Missiles_On");
        MissileBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/Missiles_On");

        PauseBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Pause_Off");
        PauseBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/Pause_On");
        PauseBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/Pause_On");

        // The dialog is centered at 70% by 60% of the screen, offset 15% from the left and 20%
        // from the top. All dialog buttons are laid out relative to it inside BeginGroup.
        DialogBoxRect = new Rect(w * 0.15f, h * 0.2f, w * 0.7f, h * 0.6f);
        AccomplishedTex = (Texture2D)Resources.Load("GamePlay/Accomplished_title");
        FailedTex = (Texture2D)Resources.Load("GamePlay/Failed_title");
        PausedTex = (Texture2D)Resources.Load("GamePlay/Pause_title");

        RestartBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/restart_off");
        RestartBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/restart_on");
        RestartBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/restart_on");

        MenuBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/home_off");
        MenuBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/home_on");
        MenuBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/home_on");

        ResumeBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/resume_off");
        ResumeBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/resume_on");
        ResumeBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/resume_on");

        MissionCompleteTex = (Texture2D)Resources.Load("GamePlay/MissionComplete");
        TapToFinishTex = (Texture2D)Resources.Load("GamePlay/TapToFinish");
        // Only normal and active are set, for the invisible tap target over the completion banner.
        TransparentStyle.normal.background = (Texture2D)Resources.Load("GamePlay/Transparent");
        TransparentStyle.active.background = (Texture2D)Resources.Load("GamePlay/Transparent");
    }

    public virtual void Update()
    {
        // Both timers run on scaled time, which stays at 1 in PLAY because OnGUI sets it every
        // pass.
        if (MissionCompleted)
        {
            MissionCmpltTimer += Time.deltaTime;
            TapTimer += Time.deltaTime;
        }
    }

    public virtual void OnGUI()
    {
        // The right side is No_of_Targets minus the remaining count, so the test holds only when
        // TargetObjects has length 0. It is rechecked on every OnGUI call, which is why the
        // progress write below is guarded by the stored level.
        if (HelicopterWeaponScript.No_of_Targets == HelicopterWeaponScript.No_of_Targets - HelicopterWeaponScript.TargetObjects.length)
        {
            // Level holds the highest reached scene index plus one and only ever rises. Example:
            // finishing scene 3 with Level at 2 stores 4 and also sets the MI24 lock key to 0.
            if (PlayerPrefs.GetInt("Level", 1) < Application.loadedLevel + 1)
            {
                PlayerPrefs.SetInt("Level", Application.loadedLevel + 1);

                if (Application.loadedLevel == 3)
                {
                    PlayerPrefs.SetInt(AppLevelData.MI24_LOCKED_KEY, 0);
                }

                PlayerPrefs.Save();
            }

            // While the targets stay empty this branch wins every pass, so the failure check below
            // is skipped after completion.
            MissionCompleted = true;
        }
        else if (HelicopterWeaponScript.HealthValue == 0 && gameState != GameStates.FAILED)
        {
            // ShowAd keeps the banner flag write to once per failure.
            if (!ShowAd)
            {
                print("game is over so goood xxxxxxxxxxxxxxxxxxxxxxxxxxx");
                ShowAd = true;
                PlayerPrefs.SetInt("banners", 1);
            }
            gameState = GameStates.FAILED;
            // Applied once, when health reaches 0; the state then stays FAILED, so the time scale
            // that the home button restores is kept.
            Time.timeScale = 0;
        }

        // A state set above, or by a button in the previous pass, is drawn in this same pass.
        switch (gameState)
        {
            case GameStates.PLAY:
                {
                    // audio is this object's AudioSource, and it is muted in every non-play state.
                    audio.mute = false;
                    // Setting the time scale on every PLAY pass is what ends a pause, because
                    // Resume only changes gameState.
                    Time.timeScale = 1;
                    GamePlayButtons();
                    break;
                }
            case GameStates.PAUSED:
                {
                    audio.mute = true;
                    PausedDialog();
                    break;
                }
            case GameStates.FAILED:
                {
                    audio.mute = true;
                    FailedDialog();
                    break;
                }
            case GameStates.COMPLETED:
                {
                    audio.mute = true;
                    AccomplishedDialog();
                    print("completed cause");
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public virtual void GamePlayButtons()
    {
        // The Escape key, which is also the Android back button, pauses the same way as the
        // on-screen button. The button's height is w*0.039, tied to width so the icon keeps its
        // shape.
        if (GUI.Button(new Rect(w * 0.94f, h * 0.01f, w * 0.05f, w * 0.039f), string.Empty, PauseBtnStyle) || Input.GetKeyDown(KeyCode.Escape))
        {
            print("paused xxxxxxxxxxxxx and excap");
            gameState = GameStates.PAUSED;
            Time.timeScale = 0;
            PlayerPrefs.SetInt("banners", 1);
        }

        if (GUI.RepeatButton(new Rect(w * 0.04f, h * 0.72f, w * 0.13f, h * 0.13f), string.Empty, ForwardBtnStyle))
        {
        }

        if (GUI.RepeatButton(new Rect(w * 0.055f, h * 0.87f, w * 0.1f, h * 0.1f), string.Empty, BackwardBtnStyle))
        {
        }

        if (GUI.RepeatButton(new Rect(w * 0.85f, h * 0.82f, w * 0.12f, h * 0.16f), string.Empty, GunBtnStyle))
        {
        }

        if (GUI.RepeatButton(new Rect(w * 0.73f, h * 0.84f, w * 0.1f, h * 0.14f), string.Empty, RocketsBtnStyle))
        {
        }
        // BeginGroup makes the inner rectangles relative to the group, so the button fills the
        // group and the count label sits in its right fifth.
        if (HelicopterRank == 2)
        {
            GUI.BeginGroup(DropBombBtnRect);
            if (GUI.Button(new Rect(0, 0, DropBombBtnRect.width, DropBombBtnRect.height), string.Empty, DropBombsBtnStyle))
            {
                // Each press plays the lock-on clip at 70% volume and calls AlliedAttack, and the
                // label beside it shows DropBombsCount.
                audio.PlayOneShot(TargetLockedClip, 0.7f);
                this.HelicopterWeaponScript.AlliedAttack();
            }
            GUI.Label(new Rect(DropBombBtnRect.width * 0.8f, DropBombBtnRect.height * 0.35f, DropBombBtnRect.width * 0.2f, DropBombBtnRect.height * 0.3f),
                string.Empty + HelicopterWeaponScript.DropBombsCount);
            GUI.EndGroup();
        }
        else if (HelicopterRank == 3 || HelicopterRank == 4)
        {
            GUI.BeginGroup(DropBombBtnRect);
            if (GUI.Button(new Rect(0, 0, DropBombBtnRect.width, DropBombBtnRect.height), string.Empty, DropBombsBtnStyle))
            {
                audio.PlayOneShot(TargetLockedClip, 0.7f);
                this.HelicopterWeaponScript.AlliedAttack();
            }
            GUI.Label(new Rect(DropBombBtnRect.width * 0.8f, DropBombBtnRect.height * 0.35f, DropBombBtnRect.width * 0.2f, DropBombBtnRect.height * 0.3f),
                string.Empty + HelicopterWeaponScript.DropBombsCount);
            GUI.EndGroup();

            GUI.BeginGroup(MissileBtnRect);
            // FireMissile is called without a sound, and the label shows GuidedMissileCount.
            if (GUI.Button(new Rect(0, 0, MissileBtnRect.width, MissileBtnRect.height), string.Empty, MissileBtnStyle))
                HelicopterWeaponScript.FireMissile();
            GUI.Label(new Rect(MissileBtnRect.width * 0.8f, MissileBtnRect.height * 0.35f, MissileBtnRect.width * 0.2f, MissileBtnRect.height * 0.3f),
                string.Empty + HelicopterWeaponScript.GuidedMissileCount);
            GUI.EndGroup();
        }

        if (MissionCompleted)
        {
            // The banner is shown only for the first 2 seconds after completion.
            if (MissionCmpltTimer < 2)
                GUI.DrawTexture(new Rect(w * 0.5f - w * 0.2f, h * 0.01f, w * 0.4f, w * 0.03f), MissionCompleteTex);
            // Example: at TapTimer 0.3 the hint draws, from 0.4 to just under 0.8 nothing draws,
            // and at 0.8 the timer wraps to 0.
            if (TapTimer < TapTimerDelay)
                GUI.DrawTexture(new Rect(w * 0.5f - w * 0.1f, h * 0.06f, w * 0.2f, w * 0.02f), TapToFinishTex);
            else if (TapTimer >= 0.8f)
                TapTimer = 0;
            // This invisible button over the banner is 30% of the width wide. Tapping it credits
            // AppLevelData.doller to TotalCash and moves to COMPLETED. After that GamePlayButtons
            // is no longer called, so one tap credits the cash only once.
            if (GUI.Button(new Rect(w * 0.5f - w * 0.15f, h * 0.04f, w * 0.3f, w * 0.06f), string.Empty, TransparentStyle))
            {
                PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + AppLevelData.doller);
                gameState = GameStates.COMPLETED;
                print("completed xxxxxxxxxxxx");
                PlayerPrefs.SetInt("banners", 1);
            }
        }
    }

    public virtual void AccomplishedDialog()
    {
        // The full-screen backdrop is drawn first, so the dialog group draws over it.
        GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex);
        GUI.BeginGroup(DialogBoxRect);
        // Restart reloads the current scene, and if this component is in that scene its Start
        // returns the time scale to 1.
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.25f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, RestartBtnStyle))
            Application.LoadLevel(Application.loadedLevel);
        // These two lines sit outside the restart branch, so they run on every GUI pass while this
        // dialog shows.
        print("RestartBtn XXXXXXXXXX");
        PlayerPrefs.SetInt("bannersHide", 1);
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.55f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, MenuBtnStyle))
        {
            // Time.timeScale is global and persists across scene loads, so it is set back to 1
            // before going to MainMenu.
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
            print("Main home XXXXXXXXXXXXXX");
        }
        GUI.EndGroup();
    }

    public virtual void FailedDialog()
    {
        // This has the same layout as AccomplishedDialog with its own backdrop, and its
        // bannersHide write again runs on every pass.
        GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex1);
        GUI.BeginGroup(DialogBoxRect);
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.25f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, RestartBtnStyle))
            Application.LoadLevel(Application.loadedLevel);
        PlayerPrefs.SetInt("bannersHide", 1);
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.55f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, MenuBtnStyle))
        {
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
        }
        GUI.EndGroup();
    }

    public virtual void PausedDialog()
    {
        GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex2);
        GUI.BeginGroup(DialogBoxRect);
        // The buttons sit at 15%, 45% and 75% of the dialog height, one more row than the other
        // dialogs have.
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.15f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, ResumeBtnStyle))
        {
            print("resume xxxxxxxxxxxxx");
            PlayerPrefs.SetInt("bannersHide", 1);
            // Only the state changes here, and the next OnGUI pass in PLAY unmutes the audio and
            // sets the time scale back to 1.
            gameState = GameStates.PLAY;
        }
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.45f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, RestartBtnStyle))
        {
            print("restart xxxxxxxxxxxx");
            PlayerPrefs.SetInt("bannersHide", 1);
            Application.LoadLevel(Application.loadedLevel);
        }
        if (GUI.Button(new Rect(DialogBoxRect.width * 0.65f, DialogBoxRect.height * 0.75f, DialogBoxRect.width * 0.33f, DialogBoxRect.width * 0.11f), string.Empty, MenuBtnStyle))
        {
            print("home xxxxxxxxxx");
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
        }
        GUI.EndGroup();
    }
}
