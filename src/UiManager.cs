/*
 * Runs the menus, HUD and mission timer as a singleton. Awake turns on every panel under the first
 * child so GameObject.Find, which only sees active objects, can cache them by name, then hides all
 * but the main menu. Buttons route through FncBtnPress by their GameObject name and level buttons
 * through FnLevelBtnPress; both flip panels, Time.timeScale, music and ScManager flags. Count
 * holds the running score, fed by FnScoreShow and shown by FnUpdateScore. While TimeStop is false,
 * Update counts missionTime down and decides win or loss against LevelHandler's thresholds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using System;
using TMPro;
public class UiManager : GenericSingleton<UiManager> {
   
	#region Panel variables
	/// <summary>
	/// Filled by GetPanels through GameObject.Find, so each scene object's name must match exactly
	/// or the field stays null.
	/// </summary>
	private GameObject pnl_MainMenu,
						pnl_SelectWeapon,
						pnl_SelectLevel,
						pnl_Quit,
						pnl_Pause,
						pnl_Mission,
						pnl_GameOver,
						pnl_Timer,
						pnl_Hud;

    private GameObject pnl_MissionObjective;
	#endregion
	/// <summary>
	/// pnl_ShowScore, pnl_McScore, pnl_ShowBullets and pnl_MissHit are set in the inspector, but
	/// GetPanels replaces them during Awake with whatever object carries the matching name.
	/// </summary>
	public GameObject	FPSWeapon,
						btn_SelectWeapon,
						FPSPlayer,
						ControlFreakcanvas,
						pnl_ShowScore,
						pnl_McScore,
						TargetCamera,
						pnl_levelNumber,
						pnl_ShowBullets,
						pnl_MissHit;


	[HideInInspector]
	public GameObject GunSelection;
	[HideInInspector]
	public Button btn_Gunback;
	public Text	txtRewardVal,
				txtHeadShotsVal,
				txtTotalRewardVal,
				txtMcScore,
				txtlevelNumber;
    
    #region TMP Texts variables
   
    
	public TMP_Text textlevel;
    public TMP_Text txtBrownNumber;
    public TMP_Text txtGaryNumber;
    public TMP_Text txtGoldenNumber;
    public TMP_Text txtPointNumber;
    public TMP_Text txtScore;
	public TMP_Text txtShowScore;
	public TMP_Text txtShowRemaminglevels;
	public TMP_Text txtMissionTime;
	public TMP_Text txtShowBullet;
    #endregion

	public Image GoldenStarImage, BrownStarImage, GraystarImage;
	private GameObject LockImage,
						UnLockImage;

	private GameObject GunScrollbarHorizontal;
	/// <summary>
	/// Taken from this object's own AudioSources: index 0 plays and stops the UI music, 1 plays
	/// glass clips and 2 the wood clip, so at least three must be attached.
	/// </summary>
	private AudioSource [] audioArray;
	public AudioClip[] GlassBrokenSound;
	public AudioClip WoodSound;
	private AudioClip shootclip;
	/// <summary>
	/// Captured in Awake and written back after each miss display, so the panel returns to where it
	/// started.
	/// </summary>
	public Vector3 pnl_MissHitStartPosition;
	//Slider 
	[SerializeField]
	private Slider levelSlider;

	private Transform levelHoldersTransform;


	//Other Variables
	public float missionTime;
	[HideInInspector]
	public float loadingSpeed;
	private float PreviousMissionTime;
	private  int levelid;
	[HideInInspector]
	public float GunMoveSpeed = 4;
	private int CurrentWeaponID;
	private bool IsGunReset;
	private float ResetSpeed = 30;
	bool IsGunNext, IsGunBack;
	[HideInInspector]
	public int SelectCurrentWeaponId;
	private int ButtonPress;
	private int CurrentLeveliD;
	public bool IsShowScore;

	private bool  IsPaused;

	public Transform button;
	/// <summary>
	/// Running score for the current attempt; zeroed on start and on every restart, and compared
	/// against LevelHandler thresholds.
	/// </summary>
	public int Count;
    /// <summary>
    /// True holds the countdown; it starts true so no timer runs before a level is launched.
    /// </summary>
    public bool TimeStop = true;
	private int ShowlevelId;

    public GameObject BtnScrollBarGameObject;


	private float curPlayerHealth;
	private float totalPlayerHealth;

    private int buttonId;
    // Use this for initialization
    void Awake() 
	{
		// Must run before GetPanels replaces pnl_MissHit with a Find result, so the start position
		// comes from the inspector reference.
		pnl_MissHitStartPosition = pnl_MissHit.transform.position;
		audioArray = GetComponents<AudioSource>();
		FnUiSoundPlay (true);
		// Panels have to be active before FnGetObjects and GetPanels because GameObject.Find skips
		// inactive objects; FnStartGamePanels then hides them again.
		AwakeEnableAllChildObjects();
		FnGetObjects();
		GetPanels();
		FnStartGamePanels();
		// On-screen controls stay hidden until a level starts or play resumes.
		FnActivateControlFreak (false);


	}
	void Start() 
	{	
		// Stops the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	
	}

	// Update is called once per frame
	void Update () 
	{
		// Button handlers only set these flags; the actual work then happens here once per frame.
		if (!TimeStop) {
			MissionTime ();
		} 
		if (IsGunReset) 
		{
			FnResetGunPos ();
		}
		if(IsGunNext)
		{
			FnselectNextGun();
		}
		if(IsGunBack)
		{
			FnSelectBackGun();
		}
		Quitting ();
	}

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus pauses the game and menu music; regaining it resumes music only when no
        // level is running, so music does not play over gameplay, and time only when the pause
        // panel is not up.
        IsPaused = !(hasFocus);

       

        if (IsPaused)
        {
            Time.timeScale = 0;
            FnUiSoundPlay(false);
        }
        else
        {
            // A focus change must not unfreeze a game the player paused through the pause panel.
            Time.timeScale = pnl_Pause.activeInHierarchy ? 0 : 1;
          
                if (!GenericSingleton<ScManager>.Instance.IsLevelStarted)
                {
                    FnUiSoundPlay(true);
                }
           
            
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // Same handling as focus changes, for the app being suspended and resumed.
        IsPaused = pauseStatus;
        if (IsPaused)
        {
            Time.timeScale = 0;
            FnUiSoundPlay(false);
        }
        else
        {
            Time.timeScale = pnl_Pause.activeInHierarchy ? 0 : 1;

          
                if (!GenericSingleton<ScManager>.Instance.IsLevelStarted)
                {
                    FnUiSoundPlay(true);
                }
                
          
        }
    }
    #region GetObjects and enabling / disabling 
    void AwakeEnableAllChildObjects()
	{
		GetComponent<Canvas> ().enabled = true;
		// Child 0 is the container for all panels; EnableAllChildPanels toggles only its direct
		// children, so deeper objects keep their own state.
		transform.GetChild (0).gameObject.SetActive (true);
        EnableAllChildPanels(true);
    }

    void EnableAllChildPanels(bool isOn)
    {
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(isOn);
        }

    }

    void GetPanels()
	{
		 pnl_MainMenu = GameObject.Find("Pnl_MainMenu");
		 pnl_SelectWeapon = GameObject.Find("Pnl_SelectWeapon");
		 pnl_SelectLevel = GameObject.Find("Pnl_SelectLevel");
		 pnl_Quit = GameObject.Find("Pnl_Quit");
        pnl_MissionObjective = GameObject.Find("Pnl_MissionObjective");
		 pnl_Pause = GameObject.Find("Pnl_Pause");
		 pnl_Mission = GameObject.Find("Pnl_Mission");
		 pnl_GameOver = GameObject.Find("Pnl_GameOver");
		 pnl_Timer = GameObject.Find("Pnl_Timer");
		 pnl_Hud = GameObject.Find("Pnl_Hud");
		 pnl_ShowScore = GameObject.Find("Pnl_ShowScore");
		 pnl_McScore=GameObject.Find("Pnl_MCScore");
		 pnl_ShowBullets = GameObject.Find("Pnl_ShowBullets");
		pnl_MissHit = GameObject.Find("Pnl_MissHit");
	}

	void FnStartGamePanels()
	{
		EnableAllChildPanels (false);
		// Hiding every panel first means that returning from any screen leaves only the main menu
		// visible.
		pnl_MainMenu.SetActive (true);
       

     }

	void FnDisableAllPanels()
	{
        EnableAllChildPanels(false);
	}

	void FnGetObjects()
	{
		GunScrollbarHorizontal = GameObject.Find ("GunScrollbarHorizontal");
        BtnScrollBarGameObject = GameObject.Find("BtnScrollbarHorizontal");
		
	}

	#endregion
	#region Buttons

	#region All buttons Function
	/// <summary>
	/// Dispatches on btn.name, so renaming a button in the scene disconnects it; names not listed
	/// do nothing.
	/// </summary>
	public void FncBtnPress(Button btn)
	{
		switch (btn.name)
		{
		case "Btn_Play":
			// FnIsReset clears the flag 0.2 scaled seconds later, so Update calls FnResetGunPos
			// only for that span.
			IsGunReset = true;
			Invoke ("FnIsReset", 0.2f);
			FPSWeapon.GetComponent<PlayerWeapons> ().FncRemoveAllWeaponsAndAmmo ();
			ShowPnlSelectLevel (true);

			
			break;
       case "W1_M1911":
				// The chained assignment sets PlayerWeapons.currentWeapon and keeps
				// SelectCurrentWeaponId equal to it; each button maps to a fixed weapon index.
				SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon = 2;
				break;
			case "W2_M4":
				SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon = 6;
				break;
			case "W3_Shotgun":
				SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon = 3;
				break;
			case "W4_Ak47":
				SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon = 5;
				break;
			case "W5_Sniper":
				SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon = 7;
                break;

		// Next and Back exclude each other: setting one clears the other, so Update runs only one
		// direction.
		case "Btn_GunNext":
			IsGunReset=false;
			IsGunNext = true;
			IsGunBack = false;
		
			break;
		case "Btn_GunBack":
			IsGunNext = false;
			IsGunBack = true;
			break;
		case "Btn_MainMenu":
			FnStartGamePanels ();
			
			break;
		case "Btn_SelectWeapon":
			pnl_SelectLevel.SetActive (false);
			break;

		case "Btn_SelectMenu":
			FnStartGamePanels ();

			
			break;
		// Undoes FnPasueMenu: the controls and HUD return, UI music stops, gameplay sound starts,
		// time runs and the player is unfrozen.
		case "Btn_Resume":
			FnActivateControlFreak(true);
			FnDisableAllPanels ();
			FnUiSoundPlay(false);
			GenericSingleton<ScManager>.Instance.FnGamePlaySound (true);
			pnl_Hud.SetActive (true);
			Time.timeScale = 1;
			GenericSingleton<ScManager>.Instance.FnFreazedPlayer (false);
			GenericSingleton<ScManager>.Instance.CanReload = true;
			break;
		// Restart from pause: the timer is refilled and Count zeroed before ScManager restarts the
		// level, and timeScale goes back to 1 because pause left it at 0.
		case "Btn_PRestart":
			FnActivateControlFreak(true);
			FnUiSoundPlay(false);
			FnDisableAllPanels ();
			FnTimeReset ();
			Count = 0;
			FnUpdateScore ();
			Time.timeScale = 1;
			GenericSingleton<ScManager>.Instance.FnPauseRestart ();
            break;

		case "Btn_PMainMenu":
			GenericSingleton<HeyzapAdsHandler>.Instance.ShowInterstitialAd();
				// Weapon effects are muted here and unmuted again in FnLevelBtnPress when the next
				// level is chosen.
				FPSWeapon.GetComponent<PlayerWeapons> ().CurrentWeaponBehaviorComponent.otherfx.mute = true;
                FnStartGamePanels();
				Time.timeScale = 1;
				GenericSingleton<ScManager>.Instance.MenuRestart ();
				FPSPlayer.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
				GenericSingleton<ScManager>.Instance.FnFreazedPlayer ( true );
				GenericSingleton<ScManager>.Instance.FnEnemiesDiactivation ();
				GenericSingleton<ScManager>.Instance.IsLevelStarted = false;
		        break;
         case "Btn_Exit":
				pnl_Quit.SetActive(true);
				break;
			case "Btn_QuitYes":
				Application.Quit ();
				break;
			case "Btn_QuitNo":
				// Closing the quit dialog restores time but keeps it frozen while the pause panel
				// is still open.
				Time.timeScale = pnl_Pause.activeInHierarchy ? 0 : 1;
            GenericSingleton<HeyzapAdsHandler>.Instance.ShowInterstitialAd();
            pnl_Quit.SetActive (false);

			break;

				case "Btn_MoreGame":
					// OnApplicationFocus and OnApplicationPause overwrite IsPaused as soon as
					// focus changes.
					IsPaused = true;
			Application.OpenURL("https://play.google.com/store/apps/developer?id=DralaVex%20Games&hl=en");

				break;

				case "Btn_RateUs":
					IsPaused = true;
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dralavex.range.shooting.assault.legend.target");
				break;

				case "Btn_Menu":

					FnStartGamePanels();
               GenericSingleton<HeyzapAdsHandler>.Instance.ShowVideoAd();
                break;

        case "Btn_SelectLevel":
					// Advances the level and raises the stored unlock count when it lags. Example:
					// levelSelectedId goes from 4 to 5 with TotalLevelsUnlocked at 3, so 3 < 6
					// stores 5; a stored value of 6 or more is kept. A missing key reads as 0.
					GenericSingleton<ScManager>.Instance.levelSelectedId+=1;
					if(PlayerPrefs.GetInt("TotalLevelsUnlocked")<GenericSingleton<ScManager>.Instance.levelSelectedId+1)
					{
						PlayerPrefs.SetInt ("TotalLevelsUnlocked",GenericSingleton<ScManager>.Instance.levelSelectedId);
					
					}
            GenericSingleton<HeyzapAdsHandler>.Instance.ShowVideoAd();
            ShowPnlSelectLevel (true);
					pnl_Mission.SetActive (false);

				break;

        // Same restart sequence as Btn_GORestart apart from the kind of ad; setting TimeStop to
        // false lets the countdown run again at once.
        case "Btn_McRestart":
                GenericSingleton<HeyzapAdsHandler>.Instance.ShowVideoAd();

                FnUiSoundPlay(false);
                FnDisableAllPanels();
                FnTimeReset();
                Count = 0;
                FnUpdateScore();
                Time.timeScale = 1;
                TimeStop = false;
                GenericSingleton<ScManager>.Instance.FnGameOverRestart();
                GenericSingleton<ScManager>.Instance.IsLevelStarted = true;
                GenericSingleton<ScManager>.Instance.IsMissionStarted = true;
                FnActivateControlFreak(true);

                break;

			case "Btn_GORestart":
            GenericSingleton<HeyzapAdsHandler>.Instance.ShowInterstitialAd();

            FnUiSoundPlay(false);
                FnDisableAllPanels();
                FnTimeReset();
                Count = 0;
                FnUpdateScore();
                Time.timeScale = 1;
                TimeStop = false;
                GenericSingleton<ScManager>.Instance.FnGameOverRestart();
                GenericSingleton<ScManager>.Instance.IsLevelStarted = true;
                GenericSingleton<ScManager>.Instance.IsMissionStarted = true;
				FnActivateControlFreak(true);
		    break;

		case "Btn_GoMainMenu":
            GenericSingleton<HeyzapAdsHandler>.Instance.ShowInterstitialAd();

            FnStartGamePanels();
				GenericSingleton<ScManager>.Instance.FnFreazedPlayer (true);
				GenericSingleton<ScManager>.Instance.FnEnemiesDiactivation ();
				GenericSingleton<ScManager>.Instance.IsLevelStarted = false;
				break;
			case "Btn_StartGame":
				// Run as a coroutine so the half-second delay in FnGameStart can pass before the
				// panels are hidden.
				StartCoroutine (FnGameStart());
				break;
			case "Btn_Test":
			break;
        case "Btn_Facebook":
            FacebookIntegration.Instance.OpenFacebook();
            break;
        }
    }
	#endregion

	public void FncUpdatePlayerHealth(float damage)
	{
		curPlayerHealth -= damage;
	}

	#region LevelSelection from Scrool View
	public void FnLevelBtnPress(Transform btn)
	{
		// Non-interactable buttons are ignored, so locked levels cannot be picked.
		if (btn.GetComponent<Button> ().interactable) 
		{
            // Holds the countdown while the objective panel is showing; FnGameStart releases it.
            TimeStop = true;
            buttonId = btn.GetComponent<ButtonIdHandler>().ButtonId;
			FnSelectedLevel (buttonId);
            FnMissionObjectiveText(buttonId);
			FnTimeReset ();
			pnl_ShowScore.SetActive (false);
			pnl_MissHit.SetActive (false);
           // Each newly chosen level starts with weapon index 2 and its effects unmuted after the
           // main-menu mute.
           SelectCurrentWeaponId = FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon=2;
		    FPSWeapon.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent.otherfx.mute = false;
		}
	}
	#endregion
	#endregion

	#region StartGame
	public IEnumerator FnGameStart()
	{
		
		// WaitForSeconds follows Time.timeScale, so the delay does not finish while time is
		// frozen.
		yield return new WaitForSeconds (0.5f);
		FnDisableAllPanels ();
		pnl_Hud.SetActive (true);
		FnActivateControlFreak (true);
        FPSPlayer.gameObject.SetActive(true);

        // The level is started before TimeStop is cleared, so the next Update counts down a level
        // that is already running.
        GenericSingleton<ScManager>.Instance.FncStartLevel();
        TimeStop = false;
        audioArray [0].Stop ();
		Count = 0;
		FnUpdateScore ();
	}
	#endregion
    

	#region GameOver
	public void FnPnlGameOver()
	{
		FnActivateControlFreak (false);
		// Game over brings back the UI music and hides the controls and HUD.
		FnUiSoundPlay (true);
		pnl_GameOver.SetActive (true);
		pnl_Hud.SetActive (false);
	}

	public void FnButtonIntractable()
	{

	}
	#endregion

	#region pauseMenu
	public void FnPasueMenu()
	{
		FnActivateControlFreak (false);
		// TimeStop is cleared, but timeScale 0 makes Time.deltaTime 0, so missionTime does not
		// drop while paused.
		TimeStop = false ;
		Time.timeScale = 0;
		GenericSingleton<HeyzapAdsHandler>.Instance.ShowInterstitialAd();
        pnl_Pause.SetActive (true);
		FnUiSoundPlay (true);
		GenericSingleton<ScManager>.Instance.FnGamePlaySound (false);
	}

	#endregion

	#region Restart

	public void FnGORestart()
	{
		ResetPlayer ();
        FnTimeReset();
	}
	#endregion

	#region TimeReset
	public void FnTimeReset()
	{
        // Refills the clock from ScManager's per-mission total and shows the HUD again.
        missionTime = GenericSingleton<ScManager>.Instance.TotalMissionTime;
        pnl_Hud.SetActive (true);
	}
    #endregion

    #region Calculations

    #region MissionTimeCalculation	
	private void MissionTime()
	{
		// The clock moves only while both ScManager flags are set; the text shows the value from
		// before this frame's subtraction.
		if (GenericSingleton<ScManager>.Instance.IsMissionStarted && GenericSingleton<ScManager>.Instance.IsLevelStarted) {
			txtMissionTime.text = ConvertToWatchTime (missionTime);
			if (missionTime > 0) {
				missionTime -= Time.deltaTime;
			} else {
				// Setting TimeStop first makes Update stop calling MissionTime, so the outcome is
				// decided once. Example: Count 12 against LevelPassScore 10 completes the level,
				// while Count 8 clears both flags and starts game over.
				TimeStop = true;
				if (TimeStop)
				{
					if (Count >= LevelHandler.instance.LevelPassScore) {
							StartCoroutine (GenericSingleton<ScManager>.Instance.FnGameComplete ());
					} else {
							GenericSingleton<ScManager>.Instance.IsLevelStarted = false;
							GenericSingleton<ScManager>.Instance.IsMissionStarted = false;
							StartCoroutine (GenericSingleton<ScManager>.Instance.FnGameOver (true));
					}
				}
			}
		}
	}

	public void FncMissionComplete(bool isMissionPassed, int totalEnemiesKilled, int totalHeadShots)
	{
		// Only a pass hides the controls, player and HUD; the timer text is cleared in both cases.
		if (isMissionPassed) {
			FnActivateControlFreak (false);
            FPSPlayer.gameObject.SetActive(false);
			pnl_Mission.SetActive (true);
			TimeStop = true;
			pnl_Hud.SetActive (false);
			btn_SelectWeapon.gameObject.SetActive (false);
		
		}
		txtMissionTime.text = string.Empty;
	}
	#endregion

	#region ConvertMissionTimeToWatchTime
	string strWatchTime ="00:00";
	/// <summary>
	/// Truncates to whole seconds and pads minutes and seconds to two digits: 75.9 gives 1 and 15,
	/// so 01:15; 605 gives 10:05; zero or less gives 00:00. Minutes are not capped, so 6000 gives
	/// 100:00.
	/// </summary>
	string ConvertToWatchTime(float timeInSeconds)
	{
		if (timeInSeconds > 0){
			int min = (int)timeInSeconds / 60;
			int sec = (int)timeInSeconds % 60;
			if(min>=10)
			{
				if (sec >= 10) {
					strWatchTime = min + ":" + sec ;
				} else {
					strWatchTime = min + ":0" + sec ;
				}
			}
			else
			{
				if (sec >= 10) {
					strWatchTime = "0"+ min + ":"+sec ;
				} else {
					strWatchTime = "0" + min + ":0" + sec ;
				}
			}

		}
		else
		{
			strWatchTime = "00:00";
		}
		return strWatchTime;
	}

	public void _Test_button()
	{
		print("Button is pressed");
	}
    #endregion
    #endregion

    //Ui Extra Codings...
    #region UiGameManagingFunctions
	public void FnScoreCount(int AddScore)
	{
		// Adds to Count and keeps HighScore in PlayerPrefs at the largest Count reached; an absent
		// key counts as 0.
		Count+=AddScore;
		if (Count > (PlayerPrefs.GetInt("HighScore",0))) 
		{
			PlayerPrefs.SetInt ("HighScore", Count);
		}
		FnUpdateScore ();
	}
	public void fnTargetAchive()
	{
		// The same panel changes as a passed mission in FncMissionComplete, but the controls and
		// player stay.
		pnl_Mission.SetActive (true);
		TimeStop = true;
		pnl_Hud.SetActive (false);
		btn_SelectWeapon.gameObject.SetActive (false);
	}
	void CheckLevelStatus( Transform btnTransform,int btnSiblingIndex)
	{

	}
	#endregion

	public void FnUiSoundPlay(bool Isplay)
	{
		// Index 0 is the UI music source used by menus, pause and game over.
		if (Isplay) {
			audioArray [0].Play ();
		} else {
			audioArray [0].Stop ();
		}
	}
    
    public void FnTargetWinCondition()
    {
        // The score popup is set to hide after two seconds whether or not the level is won.
        StartCoroutine(FnDeactivateShowScorePnl());
        // While bullets remain the player needs GoldenPointsScore; once they run out,
        // LevelPassScore is enough. Both cases also need time left and both ScManager flags.
        // Example: Count 15 with GoldenPointsScore 20 and LevelPassScore 10 is not a win while
        // bullets remain, but is a win after they run out.
        if(GenericSingleton<ScManager>.Instance.isBulletLeft)
        {
            if (Count >= LevelHandler.instance.GoldenPointsScore && missionTime > 0 && GenericSingleton<ScManager>.Instance.IsLevelStarted && GenericSingleton<ScManager>.Instance.IsMissionStarted)
            {
                FnSliderHandler();
        
                GenericSingleton<ScManager>.Instance.FnWinSound(true);
                // Clearing IsLevelStarted and setting TimeStop halts MissionTime, so the timeout
                // path cannot also end this level.
                GenericSingleton<ScManager>.Instance.IsLevelStarted = false;
                TimeStop = true;
                StartCoroutine(GenericSingleton<ScManager>.Instance.FnGameComplete());
                Count = 0;
           
        }
        }
        else
       if (! GenericSingleton<ScManager>.Instance.isBulletLeft)
        {

            if (Count >= LevelHandler.instance.LevelPassScore && missionTime > 0 && GenericSingleton<ScManager>.Instance.IsLevelStarted && GenericSingleton<ScManager>.Instance.IsMissionStarted)
            {
                FnSliderHandler();
                GenericSingleton<ScManager>.Instance.FnWinSound(true);
                GenericSingleton<ScManager>.Instance.IsLevelStarted = false;
                TimeStop = true;
                StartCoroutine(GenericSingleton<ScManager>.Instance.FnGameComplete());
                Count = 0;
            }
        }
    }
	public void FnGlassSound()
	{
		// Random.Range with ints excludes the upper bound, so every index it returns is valid;
		// with an empty array, index 0 fails.
		int randomFx = UnityEngine.Random.Range(0,GlassBrokenSound.Length);
		shootclip=GlassBrokenSound[randomFx];
		audioArray [1].PlayOneShot (shootclip);
	}
	public void FnWoodSound()
	{
		audioArray [2].PlayOneShot (WoodSound);
	}
	#region MissHit and ...
	public void FnShowBulletsNumber(int AmmoRemaining,int AmmoAmount)
	{
		txtShowBullet.text = "Bullets : " + AmmoRemaining.ToString() +"/"+ AmmoAmount.ToString();
	}
	public void FnScoreShow(int Score)
	{
		// Marks a score as ready so FnActivateShowPanel will reveal the popup; the score is also
		// added to Count.
		IsShowScore = true;
		txtShowScore.text = ""+Score;
		FnScoreCount (Score);
	}
	public void FnActivateShowPanel()
	{
		if (IsShowScore)
        {
			pnl_ShowScore.SetActive (true);
		}
	}
	/// <summary>
	/// Shows the miss panel for one scaled second, puts it back at its Awake position, then
	/// rechecks the win condition.
	/// </summary>
	public IEnumerator FnHideMissHitPnl()
	{

		StartCoroutine (GenericSingleton<ScManager>.Instance.FnPlayCrowdSound (true));
		pnl_MissHit.SetActive (true);
        yield return new WaitForSeconds (1);
		pnl_MissHit.SetActive(false);
		pnl_MissHit.transform.position = pnl_MissHitStartPosition;
		FnTargetWinCondition ();
	}
    /// <summary>
    /// The checks run in order, so when several flags are true the last one wins: brown over gray
    /// over golden. With none true, the images stay as they were.
    /// </summary>
    public void FnActiveStarsImage(bool isGoldenStar, bool isGrayStar, bool isBrownStar)
	{
		if (isGoldenStar) {
			GoldenStarImage.enabled = true;
			BrownStarImage.enabled = false;
			GraystarImage.enabled = false;
		} 		
		if (isGrayStar) {
			GoldenStarImage.enabled = false;
			BrownStarImage.enabled = false;
			GraystarImage.enabled = true;
		} 
		if (isBrownStar) {
			GoldenStarImage.enabled = false;
			BrownStarImage.enabled = true;
			GraystarImage.enabled = false;
		}
		
	} 
	#endregion

	private void Quitting() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape freezes time, then toggles the quit panel; closing it lets time run again,
			// unless the pause panel holds it.
			Time.timeScale = 0;
			ExitGame ();
		}
	}

	private void ExitGame()
	{
		// Escape toggles the panel: a second press closes it.
		if (pnl_Quit.activeInHierarchy) {
			pnl_Quit.SetActive(false);
			Time.timeScale = pnl_Pause.activeInHierarchy ? 0 : 1;
		} else {
			pnl_Quit.SetActive(true);
		}
	}

    private void ShowPnlSelectLevel(bool isOn)
    {
        pnl_SelectLevel.SetActive(isOn);

        // With 25 to 49 levels unlocked, the level scroll bar is set to value 1.
        if (PlayerPrefs.GetInt("TotalLevelsUnlocked") >= 25 && PlayerPrefs.GetInt("TotalLevelsUnlocked") < 50)
        {
            BtnScrollBarGameObject.GetComponent<Scrollbar>().value = 1;
        }
    }

    #region SelectLevel

    private void FnSelectedLevel(int lvlid)
    {
        // Stored here, then handed to ScManager.FnSelectlevel.
        levelid = lvlid;
        GenericSingleton<ScManager>.Instance.FnSelectlevel(levelid);
    }

    #endregion

    #region GunSelection
    void FnselectNextGun()
	{
	}

	void FnSelectBackGun()
	{
	}
	void FnResetGunPos()
	{
	}
    #endregion

    #region Update...
    void FnUpdateScore()
	{
		// levelSelectedId is zero-based, so 0 is shown as LevelNo 1.
		ShowlevelId = GenericSingleton<ScManager>.Instance.levelSelectedId + 1;
		txtlevelNumber.text = "LevelNo " + ShowlevelId;
		txtScore.text = "  Score : "+Count+"/"+LevelHandler.instance.LevelPassScore;
	}

	private void ResetPlayer()
	{
		// A right-to-left chain: StartHitPoints is copied into the player's hitPoints and into
		// both local health fields.
		curPlayerHealth = totalPlayerHealth = FPSPlayer.GetComponent<FPSPlayer>().hitPoints = FPSPlayer.GetComponent<FPSPlayer>().StartHitPoints;
		FncUpdatePlayerHealth (0f);
	}
	#endregion

	void FnIsReset()
	{
		IsGunReset = false;
	}

	IEnumerator FnDeactivateShowScorePnl()
	{
		
		// Two scaled seconds, so the popup stays up while time is frozen.
		yield return new WaitForSeconds (2);
			pnl_ShowScore.SetActive (false);
	}
    #region ControlFreake


	/// <summary>
	/// Toggles only the Canvas component, so the on-screen controls object stays active while
	/// hidden.
	/// </summary>
	private void FnActivateControlFreak(bool isAcitive)
	{
		if (isAcitive) {
			ControlFreakcanvas.GetComponent<Canvas>().enabled = true;
		} else {
			ControlFreakcanvas.GetComponent<Canvas>().enabled = false;

		}
	}
    #endregion
    private void FnMissionObjectiveText(int buttonPress)
    {
        // ButtonId is zero-based, so 0 is shown as Level Number 1.
        int ShowlevelNumber = buttonPress + 1;
        textlevel.text = "Level Number : " + ShowlevelNumber;
        txtBrownNumber.text = "" + LevelHandler.instance.LevelPassScore;
        txtGoldenNumber.text = "" + LevelHandler.instance.GoldenPointsScore;
        txtGaryNumber.text = "" + LevelHandler.instance.GrayPointScore;
        pnl_MissionObjective.SetActive(true);
    }

    void FnSliderHandler()
	{
		// Fills the progress slider: with 30 level objects and levelSelectedId 4, max is 30, value
		// is 5 and the text reads 5/30.
		int totalLevelObjects = GenericSingleton<ScManager>.Instance.LevelsInstantiate.Length;
		int showLevelId = GenericSingleton<ScManager>.Instance.levelSelectedId + 1;
		levelSlider.maxValue = totalLevelObjects;
		levelSlider.value = showLevelId;
		txtShowRemaminglevels.text = "" +showLevelId+"/"+totalLevelObjects;
	}
}
