/*
 * Runs a single shooting level. It instantiates the prefab chosen by levelSelectedId and takes the
 * current wave's WaveHandler, picked by WaveId, for the player spawn point. It also resets the FPS
 * player and weapons and grades the result against the LevelHandler thresholds. Awake builds the
 * level with the player frozen, FncStartLevel begins play, and the restart methods rebuild the
 * level. FnGameComplete or FnMissionFail sets an outcome flag and a delay. Update's CustomTimer
 * counts the delay down, then calls FnMissionComplete or starts FnGameOver, while FnBulletLeft
 * checks every frame for an empty weapon.
 */
using System.Collections;
using UnityEngine;

public class ScManager : GenericSingleton<ScManager>
{
	public GameObject SelectedLevel;
	public GameObject GoMainCamera;
	public GameObject FPSPlayer;
	public GameObject FPSCamera;
	public GameObject FPSVisibleBody;
	public GameObject FPSWeapon;
	public GameObject[] Enemy;

	PlayerWeapons playerWeaponsScript;
	public Camera MainCamera;
	Rigidbody playerRigidbody;


	LevelHandler levelHandlerScript;
	WaveHandler waveHandlerScript;
	Transform tSelectedEnemyHolder;
	Transform tSelectedWaveHolder;



	/// <summary>
	/// IsMissionComplete and IsMissionFail are read only when timerMissionCompleteDelay reaches
	/// zero in CustomTimer.
	/// </summary>
	public bool IsMissionComplete;
	bool IsMissionFail;
	public bool IsMissionRestart;
	public bool IsMissionStarted = false;
	public bool IsLevelStarted; 
	public bool CanReload;
	public bool IsTargetHit;

	public int EnemyKilled;

	private int enemyHeadShot;

	public int EnemyHeadShot {
		get {
			return enemyHeadShot;
		}
		private set {
			enemyHeadShot = value;
		}
	}
	private int totalEnemyCountPerWave;
    private int enemiesRemaning;
	int enemyKilled;
	/// <summary>
	/// Index of a child under LevelHandler.Waves; it must stay below that child count or
	/// FnWaveSelected throws.
	/// </summary>
	int WaveId;
	int TotalWaveNumber;
	Transform selectedPlayerPoint;
	private Vector3 targetpos;
	public int WaveRemaning;
	public int levelSelectedId;
	public int totalEnemyKilled;
    public float TotalMissionTime;
	public float LevelTimePerEnemy = 5f;
    /// <summary>
    /// Seconds left before the pending outcome is applied; 0 means nothing is pending.
    /// </summary>
    float timerMissionCompleteDelay;
	/// <summary>
	/// Gates FnBulletLeft in Update; cleared when ammo runs out so the check fires once, and set
	/// again on start and restart.
	/// </summary>
	public bool isBulletLeft = true;


	public AudioClip winSound;
	private AudioSource[] gamePlayAudioSources;

	SpawnScript spawnScript;
	public GameObject SpawnPoint;
	public GameObject[] LevelsInstantiate;
	GameObject GamePlaySound;
	public AudioClip CrowdBoo;



	public bool IsBottleBroken = false;
	int totalEnemyCountPerLevel;

	/// <summary>
	/// FnGetGameObjects must run before FnFreazedPlayer, because it fills playerRigidbody;
	/// FnSelectlevel then builds the level so LevelHandler and wave data exist before play.
	/// </summary>
	void Awake()
	{
		// Later code indexes 0 (win sound), 1 (crowd boo) and 2 (muted, unmuted and scheduled), so
		// this object needs at least three AudioSource components.
		gamePlayAudioSources= GetComponents<AudioSource>();
		FnGamePlaySound(false);
		FPSPlayer.GetComponent<InputControl>().UseNavMeshAgent=false;
		FnGetGameObjects();
		FnFreazedPlayer(true);
		FnSelectlevel(levelSelectedId);
		FnEnemyCount();
	}

	// Use this for initialization
	void Start()
	{
		// The player stays inactive until FncResetPlayer activates it.
		FPSPlayer.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		CustomTimer();
		if(isBulletLeft)
		FnBulletLeft();
	}




	void FnGetGameObjects()
	{
		playerRigidbody = FPSPlayer.GetComponent<Rigidbody>();

		// Overwrites the inspector values by name; GameObject.Find sees only active objects and
		// returns null when nothing matches.
		FPSCamera = GameObject.Find("FPS Camera");
		FPSVisibleBody = GameObject.Find("VisibleBody");
		playerWeaponsScript=FPSWeapon.GetComponent<PlayerWeapons>();
	}

	//level instantiate
	public void FnlevelInstantiate()
	{
		
		Destroy(SelectedLevel);
		// Destroy takes effect at the end of the frame, so the old and new level copies coexist
		// until then.
		SelectedLevel = Instantiate(LevelsInstantiate[levelSelectedId]);
	}

	public void FnSelectlevel(int levelid)
	{
		this.levelSelectedId = levelid;
		FnlevelInstantiate();


		// The level prefab's root must carry a LevelHandler.
		levelHandlerScript = SelectedLevel.GetComponent<LevelHandler>();

		
		FnWaveSelected();

		tSelectedWaveHolder = levelHandlerScript.Waves.transform;
		tSelectedEnemyHolder = waveHandlerScript.EnemiesWave.transform;


		
		// Counts the direct children of the current wave's EnemiesWave; with 4 enemy objects both
		// fields become 4.
		enemiesRemaning = totalEnemyCountPerWave = tSelectedEnemyHolder.childCount;
		FnEnemiesCount();
		selectedPlayerPoint = waveHandlerScript.PlayerPos;
		
		TotalMissionTime = levelHandlerScript.LevelTime;
	}


	public void FncStartLevel()
	{
		FnGamePlaySound(true);
		FnWaveCount();
		FnEnemyCount();
		SelectedLevel.SetActive(true);
		FnFreazedPlayer(false);
		IsMissionStarted = true;
		IsLevelStarted = true;
		                                             
		CanReload = true;
		
		FncResetPlayer(waveHandlerScript);
		FnTelepotJump();
		
		// Rebuilds the level from its prefab, so every start plays a fresh copy with
		// TotalMissionTime reset to LevelTime.
		FnSelectlevel(levelSelectedId);
		gamePlayAudioSources[2].mute = false;
		// Stores UiManager's selected weapon id in currentWeapon and passes that same value on.
		FPSWeapon.GetComponent<PlayerWeapons>().FncTakeDefaultWeapon(FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon=
		                                                             GenericSingleton<UiManager>.Instance.SelectCurrentWeaponId);
		FPSWeapon.GetComponent<PlayerWeapons>().GiveAllWeaponsAndAmmo();
		
		isBulletLeft=true;
		FPSPlayer.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
	}


	/// <summary>
	/// Grades UiManager's Count in three bands: at or above GoldenPointsScore, from GrayPointScore
	/// up to Golden, and from LevelPassScore up to Gray; below LevelPassScore nothing happens. With
	/// pass 10, gray 20, golden 30 and Count 25, only the second band runs and calls
	/// FnActiveStarsImage(false, true, false). Each band sets IsMissionComplete and a 3-second
	/// delay that CustomTimer counts independently of the 2-second wait here.
	/// </summary>
	public IEnumerator FnGameComplete()
	{
		
		if(GenericSingleton<UiManager>.Instance.Count>=levelHandlerScript.GoldenPointsScore)
		{
			
			FnGamePlaySound(false);
			

			IsMissionComplete=true;
			
			// CustomTimer counts this in unscaled time, so changing Time.timeScale does not
			// stretch it.
			timerMissionCompleteDelay = 3f;
			FnFreazedPlayer(true);
			
			GenericSingleton<UiManager>.Instance.txtPointNumber.text = ""+GenericSingleton<UiManager>.Instance.Count;
			GenericSingleton<UiManager>.Instance.FnActiveStarsImage(true,false,false);
			
			yield return new WaitForSeconds(2f);
			
				
		}

		if(GenericSingleton<UiManager>.Instance.Count>=levelHandlerScript.GrayPointScore &&  
		   GenericSingleton<UiManager>.Instance.Count<levelHandlerScript.GoldenPointsScore) 
		{

			FnGamePlaySound(false);
			

			IsMissionComplete=true;
			
			timerMissionCompleteDelay = 3f;
			FnFreazedPlayer(true);
			
			GenericSingleton<UiManager>.Instance.txtPointNumber.text = ""+GenericSingleton<UiManager>.Instance.Count;
			GenericSingleton<UiManager>.Instance.FnActiveStarsImage(false,true,false);
			
			yield return new WaitForSeconds(2f);
			
				
			}
             
			if(GenericSingleton<UiManager>.Instance.Count>=levelHandlerScript.LevelPassScore &&  
		   GenericSingleton<UiManager>.Instance.Count<levelHandlerScript.GrayPointScore)
		{
              
			FnGamePlaySound(false);
			

			IsMissionComplete=true;

			timerMissionCompleteDelay = 3f;
			FnFreazedPlayer(true);
			

			GenericSingleton<UiManager>.Instance.txtPointNumber.text = ""+GenericSingleton<UiManager>.Instance.Count;
			GenericSingleton<UiManager>.Instance.FnActiveStarsImage(false,false,true);
			yield return new WaitForSeconds(2f);
			
				
		}
			
			
	}

	/// <summary>
	/// Clears IsMissionComplete at the end so CustomTimer does not apply the win twice; WaveId
	/// returns to 0 and the player is moved back to selectedPlayerPoint.
	/// </summary>
	public void FnMissionComplete(bool isComplete)
	{
		if (isComplete) 
		{	
			GenericSingleton<UiManager>.Instance.FnUiSoundPlay(true);
			GenericSingleton<UiManager>.Instance.fnTargetAchive();
			WaveId = 0;

			FPSPlayer.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
			FnTelepotJump();
            FnButtonStatus();
			
			

			IsMissionComplete = false;
		}
	}

	public void FnFreazedPlayer(bool isFreazed)
	{
		if (isFreazed) 
		{
			// Locks both movement and rotation.
			playerRigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		} 
		else 
		{
			// ~FreezePosition sets every constraint bit except the position bits, so rotation
			// stays frozen and only movement is freed.
			playerRigidbody.constraints = ~RigidbodyConstraints.FreezePosition;
		}

	}

	/// <summary>
	/// After a 1-second wait, stops the music and mutes source 2, then shows the game-over panel.
	/// It clears IsMissionFail and isBulletLeft so neither the timer nor the bullet check repeats
	/// it; with isFail false it ends at once.
	/// </summary>
	public IEnumerator FnGameOver(bool isFail)
	{
		if (isFail) 
		{
			yield return new WaitForSeconds(1f);
			FnGamePlaySound(false);
			gamePlayAudioSources[2].mute=true;
			
			GenericSingleton<UiManager>.Instance.FnPnlGameOver();
			
			IsMissionFail = false;
			isBulletLeft=false;
		}

	}


	public void FncResetEnemies()
	{
		if(levelHandlerScript)
		{
			for (int i = 0; i < levelHandlerScript.Waves.transform.childCount; i++) {
				Transform wave = levelHandlerScript.Waves.transform.GetChild (i).transform;  

				for (int j = 0; j < wave.GetComponent<WaveHandler>().EnemiesWave.transform.childCount; j++) {
					Transform enemy = wave.GetComponent<WaveHandler>().EnemiesWave.transform.GetChild (j); 
				}
				WaveHandler waveHandler = wave.GetComponent<WaveHandler> ();
			}
		}
	}

	/// <summary>
	/// Arms a 2-second delay after which CustomTimer starts FnGameOver.
	/// </summary>
	public void FnMissionFail()
	{
		IsMissionFail = true;
		timerMissionCompleteDelay = 2f;
	}

	public void FnButtonStatus()
	{
	}

	
	public void FnEnemiesDiactivation()
	{
		enemyKilled=0;
	}

	/// <summary>
	/// Moves the player to selectedPlayerPoint using its yaw (Euler y) and pitch (Euler x); when
	/// there is no point, only the camera mover is reset.
	/// </summary>
	public void FnTelepotJump()
	{
		FPSCamera.GetComponent<MovePlayerAndCamera>().FncReset();
		if(selectedPlayerPoint)
		{
			FPSCamera.GetComponent<MovePlayerAndCamera>().
				FncChangePlayerPosRot(selectedPlayerPoint, 
				                      selectedPlayerPoint.rotation.eulerAngles.y, 
				                      selectedPlayerPoint.rotation.eulerAngles.x);
		}
	}

	/// <summary>
	/// WaveId is kept, so the rebuilt level resumes at the same wave index.
	/// </summary>
	public void FnGameOverRestart()
	{
		isBulletLeft=true;
		FnlevelInstantiate();
		FnGamePlaySound(true);
		
		FnWaveSelected();
		FnGetPlayerPos();
		FnFreazedPlayer(false);
		FncResetPlayer(waveHandlerScript);
		
		gamePlayAudioSources[2].mute = false;
		FPSPlayer.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
		FPSWeapon.GetComponent<PlayerWeapons>().GiveAllWeaponsAndAmmo();

	}
	public void FnPauseRestart()
	{
		CanReload = true;
		
		FnlevelInstantiate();
		FnWaveSelected();
		FnGetPlayerPos();
		FnGamePlaySound(true);
		FnFreazedPlayer(false);
		
		FPSPlayer.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;

		FncResetPlayer(waveHandlerScript);
		FPSWeapon.GetComponent<PlayerWeapons>().GiveAllWeaponsAndAmmo();
		
	}

	/// <summary>
	/// The parameter shadows the field of the same name; with a null handler the player is reset
	/// and activated but not repositioned. All weapons are removed before the default weapon is
	/// given.
	/// </summary>
	public void FncResetPlayer(WaveHandler waveHandlerScript)
	{
		FPSPlayer.GetComponent<FPSPlayer>().FncReset();
		FPSPlayer.GetComponent<FPSPlayer>().enabled=true;
		FPSCamera.GetComponent<SmoothMouseLook>().FncReset();
		FPSCamera.GetComponent<SmoothMouseLook>().enabled=true;
		FPSPlayer.SetActive(true);
		FPSVisibleBody.SetActive(true);
		
		if(waveHandlerScript) 
		{

			Transform newPos = waveHandlerScript.PlayerPos ;
			FPSCamera.GetComponent<MovePlayerAndCamera>().FncReset();
			FPSCamera.GetComponent<MovePlayerAndCamera>().
				FncChangePlayerPosRot(newPos , newPos.rotation.eulerAngles.y, 
				                      newPos.rotation.eulerAngles.x);
		}
		
		playerWeaponsScript.FncRemoveAllWeaponsAndAmmo ();
		playerWeaponsScript.FncTakeDefaultWeapon(GenericSingleton<UiManager>.Instance.SelectCurrentWeaponId);
		playerWeaponsScript.FncReset (); 
		
	}

	public void FnEnemiesCount()	
	{
	}


	/// <summary>
	/// Sets WaveId back to 0 before reselecting, so the player returns to the first wave's
	/// position.
	/// </summary>
	public void MenuRestart()
	{
		EnemyKilled = 0;
		WaveId = 0;//reset waves
		FnWaveCount();
		FnWaveSelected();
		FnGetPlayerPos();
		FnTelepotJump();
		FncResetEnemies();
		FnEnemiesDiactivation();
		
	}


	public void FnTimeOver()
	{
		FnGamePlaySound(false);
		IsMissionFail = false;
	}



	public void FnGamePlaySound(bool IsPlay)
	{
		if(IsPlay)
		{
			// Child 0 of this object holds the gameplay music; toggling its active state starts or
			// stops it.
			GamePlaySound = gameObject.transform.GetChild(0).gameObject;
			GamePlaySound.SetActive(true);
		}
		else
		{
			GamePlaySound = gameObject.transform.GetChild(0).gameObject;
			GamePlaySound.SetActive(false);

		}
	}
	//play boo sound if couldnt break bottles
	public IEnumerator FnPlayCrowdSound(bool IsCrowdSound)
	{
		if(IsCrowdSound)
		{
			yield return new WaitForSeconds(0.5f);
			gamePlayAudioSources[1].PlayOneShot(CrowdBoo);
		}
		else
		{
			// PlayScheduled takes an absolute time on the AudioSettings.dspTime clock, not a
			// delay.
			gamePlayAudioSources[2].PlayScheduled(1.0);
		}
	}


	//win sound
	public void FnWinSound(bool isWin)
	{
		if(isWin)
		{
			gamePlayAudioSources[0].PlayOneShot(winSound);
		}
	}

	//wave count
	void FnWaveCount()
	{
	}

	void FnEnemyCount()
	{
	}

	/// <summary>
	/// Reads the level through SelectedLevel rather than levelHandlerScript, so it follows the
	/// latest instantiated copy.
	/// </summary>
	void FnWaveSelected()
	{
		waveHandlerScript = SelectedLevel.GetComponent<LevelHandler>().Waves.transform.
			GetChild(WaveId).GetComponent <WaveHandler>();
	}



	/// <summary>
	/// Acts only once a point has already been set; it refreshes the point from the current wave,
	/// tells InputControl to move there and restarts the UI timer.
	/// </summary>
	public void FnGetPlayerPos()
	{
		if(selectedPlayerPoint)
		{
			selectedPlayerPoint = waveHandlerScript.PlayerPos ;
			FPSPlayer.GetComponent<InputControl>().FnMoveToNextTarget(selectedPlayerPoint.position);

			GenericSingleton<UiManager>.Instance.TimeStop = false;
            
		}
	}




	/// <summary>
	/// With a 3-second delay and frames of about 0.016 s, the outcome fires after about 188 frames;
	/// clamping to 0 makes it fire once.
	/// </summary>
	void CustomTimer()
	{
		if(timerMissionCompleteDelay > 0f)
		{
			timerMissionCompleteDelay -= Time.unscaledDeltaTime;
			if(timerMissionCompleteDelay <= 0f)
			{
				timerMissionCompleteDelay = 0f;
				if (IsMissionComplete) 
				{
				
					FnMissionComplete(true);
				}
				
				if (IsMissionFail) 
				{
					StartCoroutine(FnGameOver(true));
				}   
			}
			
		}
	}


	/// <summary>
	/// Advances to the next wave: stops the UI timer, increments WaveId and reselects the wave
	/// handler. The player is then sent to the new PlayerPos with the NavMeshAgent used for
	/// movement.
	/// </summary>
	void FnEnemiesStatus()
	{

		GenericSingleton<UiManager>.Instance.TimeStop = true;
			WaveId ++ ;	       			

			FnEnemyCount();
			FnWaveSelected();	

			FnGetPlayerPos();

			
			FPSPlayer.GetComponent<InputControl>().UseNavMeshAgent=true;
			FPSPlayer.GetComponent<InputControl>().IsFollowAiBot=true;
		
	}

	//bullet left
	public void FnBulletLeft()
	{
		// Requires both the magazine (bulletsLeft) and the reserve (ammo) of the current weapon to
		// be empty.
		if((playerWeaponsScript.CurrentWeaponBehaviorComponent.bulletsLeft==0) &&
		   (playerWeaponsScript.CurrentWeaponBehaviorComponent.ammo==0))
		{    
			
			isBulletLeft=false;
			// A count that reached LevelPassScore is a pass, left to the win check.
			if(IsLevelStarted && !isBulletLeft 
			   && GenericSingleton<UiManager>.Instance.Count<levelHandlerScript.LevelPassScore)
			{
				print("im here");
				StartCoroutine(FnGameOver(true));

			}
		}
	}

}
