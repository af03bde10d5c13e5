/*
 * Drives a fired bullet's slow motion and its cinematic camera. The bullet is launched by a
 * rigidbody impulse, Time.timeScale is ramped toward a floor taken from the current camera point,
 * and a camera is walked through the children of a points holder. Each frame, Update runs the
 * unscaled timers, measures the distance to the hit point stored by FnHit and adjusts time scale;
 * LateUpdate then moves the camera. When the bullet reaches or passes that point, or its lifetime
 * runs out, the camera is detached. After a delay, time scale is restored and the object disables
 * itself.
 */
using UnityEngine;

/// <summary>
/// Put this script on weapon, which will control Time.Scale and camera movements.
/// </summary>
public class BulletHandler : Thing
{
    /// <summary>
    /// Bullet settings. IsActionBullet gates all slow-motion handling, and StartTimeScale is the
    /// scale applied when slow motion begins.
    /// </summary>
    [System.Serializable]
    public class ClassBullet
    {
        public Transform Target;
        public GameObject BulletBody;
        public GameObject BulletHitMark;

        [Header("-----Action Bullet-----")]
        public bool IsActionBullet;
        /// <summary>
        /// Once the bullet is within this distance of the hit point, SelectCameraPoint shows the
        /// hit mark.
        /// </summary>
        public float BulletHitMarkDist = 1f;
        public float BulletShootForce = 20f;
        /// <summary>
        /// Unscaled seconds before CustomTimer ends the bullet itself; OnEnable starts this
        /// countdown only for action bullets.
        /// </summary>
        public float LifeTimeBullet = 5f;

        public bool CanUseBulletTime = true;
        /// <summary>
        /// True picks the MoveTowards ramp in TimeScalePointBased; false picks the down-then-up
        /// ramp in TimeScaleDefault.
        /// </summary>
        public bool IsPointBasedTimeScale = true;
        public float StartTimeScale = 1f;

        /// <summary>
        /// These defaults replace any camera-point value that is zero or negative.
        /// </summary>
        public float DefaultMinTimeScale = 0.2f;
        public float DefaultTimeTransitionSpeed = 2f;
    }

    [System.Serializable]
    public class ClassBulletCamera
    {

        public Transform CameraObj;
        public Transform CameraPointsHolder;

        /// <summary>
        /// Chooses how MoveCameraTo steps the camera each frame.
        /// </summary>
        public enum EnumCameraMoveMethods { Lerp, Slerp, MoveTowards};
        public EnumCameraMoveMethods EnumCameraMoveMethod;
        public bool CanFollowPoints;

        [Tooltip("Enable if you want to focus on target at the end of camera transition.")]
        public bool FocusOnTarget;
        public Vector3 TargetFocusOffset;
        public Vector3 TargetFocusRotation;

        /// <summary>
        /// Multiplies the step only in MoveTowards mode; with 0, the camera neither moves nor turns
        /// in that mode.
        /// </summary>
        public float BoostCameraMoveSpeed;
        /// <summary>
        /// Multiplies the last point's MinDistToChange to get the bullet distance at which the
        /// camera jumps to the second-to-last point; e.g. 2 × 5 means within 10 units.
        /// </summary>
        public float LastPointDistFactor = 5f;
        /// <summary>
        /// Unscaled seconds between the hit and the reset in CustomTimer.
        /// </summary>
        public float DestroyCameraDelayTime = 2f;

        public float DefaultCameraFollowSpeed = 2f;
        public float DefaultMinDistToChangeTargetPoint = 2f;
    }

    public ClassBullet BulletProperties;
    public ClassBulletCamera BulletCameraProperties;
    public bool IsDebugOn;

    public FracturedChunk FracturedChunkScript;

    //Private Variables
    private float curTimeScale;
    /// <summary>
    /// Captured in Awake before any slow motion changes them, and written back when the camera
    /// delay expires.
    /// </summary>
    private float orgTimeScale;
    private float orgFixedDeltaTime;

    private Transform cameraObj;
    private Transform curCameraPoint;
    private Transform cameraHolder;
    private bool isDestinationReached;
    /// <summary>
    /// Index into the CameraPointsHolder children; it picks both the camera target and the
    /// per-point settings.
    /// </summary>
    private int curPointId;

    private BulletCameraPointHandler bulletCameraPointHandlerScript;

    private float cameraFollowSpeed;
    private float minDistToPoint;
    /// <summary>
    /// The last child's MinDistToChange, refreshed on every GetCurCameraPointData call.
    /// </summary>
    private float minDistToLastCamPoint;

    private float pointCameraFollowSpeed;
    private float pointMinDistToChange;
    private float pointMinTimeScale;
    private float pointTimeTransitionSpeed;

    private GameObject[] enemytargetObjects;

    /// <summary>
    /// Phase flag for TimeScaleDefault: true while slowing down, false while recovering.
    /// </summary>
    private bool isSlowMo = true;
    private float minTimeScale = 1f;
    private float timeTransitionSpeed = 2f;

    private GameObject bulletHitMark;

    private bool isBulletHit;
    private Vector3 bulletHitPos;

    /// <summary>
    /// 1000 stands for "far" before the first measurement, so the first comparison in
    /// BulletDisFromMark cannot count as a hit unless the bullet starts 1000 or more units away.
    /// </summary>
    private float camDistToCamPoint = 1000f;
    private float camDistToBulHitPos = 1000f;
    private float goDistToBulHitPos = 1000f;

    private float prevCamDistToCamPoint = 1000f;
    private float prevCamDistToBulHitPos = 1000f;
    private float prevGoDistToBulHitPos = 1000f;

    /// <summary>
    /// Filled by FnHit; its transform places the bottle particles on impact.
    /// </summary>
    private RaycastHit raycastHit;
    private TestMoveUp testMoveUpScript;


    /// <summary>
    /// Countdowns in unscaled seconds; a value of zero means the timer is idle.
    /// </summary>
    private float timerBulletLife;
    private float timerDestroyCamDelay;

    /// <summary>
    /// Runs Thing.Awake only if the transform cache is still empty. The "Target"-tagged objects are
    /// gathered once here so their spline animators can be re-enabled at the reset.
    /// </summary>
    void Awake()
    {
        if(!myTransform)
        {
            base.Awake();
        }

        orgTimeScale = Time.timeScale;
        orgFixedDeltaTime = Time.fixedDeltaTime;

        cameraObj = BulletCameraProperties.CameraObj;

        enemytargetObjects = GameObject.FindGameObjectsWithTag("Target");

    }

    void OnEnable()
    {
        // Runs each time the object is re-enabled (the reset disables it), so slow motion and
        // bullet life restart for action bullets.
        if (BulletProperties.IsActionBullet)
        {
            if (BulletProperties.CanUseBulletTime)
            {
                isSlowMo = true;

                Time.timeScale = BulletProperties.StartTimeScale;

                curTimeScale = Time.timeScale;
            }

            timerBulletLife = BulletProperties.LifeTimeBullet;
        }

    }

    // Use this for initialization
    void Start()
    {
        if (!cameraObj)
        {
            cameraObj = BulletCameraProperties.CameraObj;
        }

        // The original parent is kept so CustomTimer can put the camera back after it has been
        // detached.
        cameraHolder = cameraObj.parent;

        // Loads the first point's settings and snaps the camera onto it. This needs at least one
        // child, and GetCurCameraPointData also needs the last child to carry
        // BulletCameraPointHandler.
        GetCurCameraPointData(0);

        cameraObj.position = BulletCameraProperties.CameraPointsHolder.GetChild(0).position;
        cameraObj.rotation = BulletCameraProperties.CameraPointsHolder.GetChild(0).rotation;

        //Disabling cmeras attached to camera point
        for (int i = 0; i < BulletCameraProperties.CameraPointsHolder.childCount; i++)
        {
            // Any Camera component on a point is disabled, so only cameraObj renders and the
            // points serve as transforms to move toward.
            if (BulletCameraProperties.CameraPointsHolder.GetChild(i).GetComponent<Camera>())
            {
                BulletCameraProperties.CameraPointsHolder.GetChild(i).GetComponent<Camera>().enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Timers run first so an expiry takes effect this frame, and the distance check sets
        // isBulletHit before LateUpdate moves the camera.
        CustomTimer();
        BulletDisFromMark();
        ChangeBulletTimeScale();
    }

    void LateUpdate()
    {
        // Runs after every Update, so the camera sees this frame's hit state and point index.
        MoveCameraThroughPoints();
    }

    void ChangeBulletTimeScale()
    {
        if (BulletProperties.IsActionBullet && BulletProperties.CanUseBulletTime)
        {
            if (BulletProperties.IsPointBasedTimeScale)
            {
                TimeScalePointBased();
            }
            else
            {
                TimeScaleDefault();
            }

            // Keeps the scale within 0 to 1, so a StartTimeScale above 1 is cut back to 1 here.
            curTimeScale = Mathf.Clamp01(curTimeScale);

            Time.timeScale = curTimeScale;

            // Scaling the physics step with time keeps the physics rate per real second constant,
            // e.g. 0.02 × 0.2 = 0.004 s per step at a scale of 0.2.
            Time.fixedDeltaTime = orgFixedDeltaTime * Time.timeScale;
        }
        else
        {
            // Without bullet time, the scale is reset to StartTimeScale and the original physics
            // step on every frame.
            Time.timeScale = BulletProperties.StartTimeScale;
            Time.fixedDeltaTime = orgFixedDeltaTime;
        }
    }

    /// <summary>
    /// Unscaled delta makes the ramp rate independent of the slowed clock. With speed 2, going from
    /// 1 down to 0.2 takes 0.4 real seconds; once at or below the floor, isSlowMo flips and the
    /// scale climbs back to orgTimeScale at the same rate.
    /// </summary>
    void TimeScaleDefault()
    {
        if (isSlowMo)
        {
            if (curTimeScale > minTimeScale)
            {
                curTimeScale -= timeTransitionSpeed * Time.unscaledDeltaTime;
            }
            else
            {
                isSlowMo = false;
            }
        }
        else
        {
            if (curTimeScale < orgTimeScale)
            {
                curTimeScale += timeTransitionSpeed * Time.unscaledDeltaTime;
            }
            else
            {
                // Snaps to the original scale so the climb stops there instead of overshooting.
                curTimeScale = orgTimeScale;
            }
        }
    }

    void TimeScalePointBased()
    {
        // Approaches the current point's floor without overshooting. Because the floor is reloaded
        // whenever the point changes, the scale can also rise; e.g. from 0.2 toward a next point's
        // 0.5 at speed 2 takes 0.15 real seconds.
        curTimeScale = Mathf.MoveTowards(curTimeScale, minTimeScale, timeTransitionSpeed * Time.unscaledDeltaTime);
    }

    /// <summary>
    /// Public entry for firing. If bullet time is allowed, it first turns this into an action
    /// bullet and starts slow motion, then applies the impulse and puts the camera back on the
    /// first point.
    /// </summary>
    public void FncFireActionBullet()
    {
        if (BulletProperties.CanUseBulletTime && !BulletProperties.IsActionBullet)
        {
            BulletProperties.IsActionBullet = true;

            isSlowMo = true;

            Time.timeScale = BulletProperties.StartTimeScale;

            curTimeScale = Time.timeScale;
        }

        ShootBullet();

        GetCurCameraPointData(0);

        cameraObj.position = BulletCameraProperties.CameraPointsHolder.GetChild(0).position;
        cameraObj.rotation = BulletCameraProperties.CameraPointsHolder.GetChild(0).rotation;
    }

    //Shoot bullet using rigidbody.addforce
    void ShootBullet()
    {
        if (myRigidbody)
        {
            // Impulse mode applies the whole force at once, changing velocity by BulletShootForce
            // divided by the rigidbody's mass along the bullet's forward axis.
            myRigidbody.AddForce(myTransform.forward * BulletProperties.BulletShootForce, ForceMode.Impulse);
        }
        else
        {
            Debug.LogError("No rigidBody attached but script is calling for rigidBody.");
        }
    }

    //Show bullet hit mark
    public void FncShowHitMark(GameObject hitMark, bool isOn)
    {
        // Passing null keeps the previously stored mark, so the call only toggles that mark.
        if (hitMark)
        {
            bulletHitMark = hitMark;
        }

        bulletHitMark.SetActive(isOn);
    }

    //Moving camera to transitioning points using Vector3.Lerp
    void MoveCameraThroughPoints()
    {
        //Check if camera object is assigned or not
        if (!cameraObj)
        {
            Debug.LogError("No CameraObject assigned in inspector.");
            return;
        }

        //Transition through the points
        if (BulletCameraProperties.CanFollowPoints && !isBulletHit)
        {
            // With points present, the index is advanced and the point's settings reloaded before
            // the camera moves.
            if (BulletCameraProperties.CameraPointsHolder.childCount > 0)
            {
                print("-------BulletCameraProperties.CanFollowPoints");

                SelectCameraPoint();

                // Before the last point, the camera always follows. At the last point with
                // FocusOnTarget, it holds still until a hit hands control to the focus block
                // below.
                if (curPointId < BulletCameraProperties.CameraPointsHolder.childCount - 1)
                {
                    // The interpolation fraction is speed × real frame time; e.g. 5 × 0.016 = 0.08
                    // closes 8% of the remaining gap each frame, an easing approach.
                    MoveCameraTo(curCameraPoint.position, curCameraPoint.rotation, cameraFollowSpeed * Time.unscaledDeltaTime);
                }
                else
                {
                    if (!BulletCameraProperties.FocusOnTarget)
                    {
                        MoveCameraTo(curCameraPoint.position, curCameraPoint.rotation, cameraFollowSpeed * Time.unscaledDeltaTime);
                    }
                }
            }
        }
        else if(!isBulletHit)
        {
            // When following is off, the camera is detached and heads for a point. Because the
            // delay timer is reset on each frame this branch runs, the countdown only progresses
            // once isBulletHit stops this branch.
            SelectCameraPoint();

            cameraObj.parent = null;

            BulletCameraProperties.CanFollowPoints = false;

            timerDestroyCamDelay = BulletCameraProperties.DestroyCameraDelayTime;

            if (IsDebugOn)
            {
                print("else if");
            }

            curCameraPoint = BulletCameraProperties.CameraPointsHolder.GetChild(1).transform;

            // This call reassigns curCameraPoint to child curPointId and reloads its settings, so
            // the move below targets that point. The line above needs at least two children.
            GetCurCameraPointData(curPointId);

            MoveCameraTo(curCameraPoint.position, curCameraPoint.rotation, cameraFollowSpeed * Time.unscaledDeltaTime);
        }

        //Focus on target
        if (isBulletHit && BulletCameraProperties.FocusOnTarget)
        {
            // The rotation is the bullet's Euler angles plus the offset; e.g. a bullet yaw of 90
            // with an offset of (0, 180, 0) gives a yaw of 270. The position is the hit point plus
            // TargetFocusOffset in world space.
            Vector3 targetRot = myTransform.rotation.eulerAngles + BulletCameraProperties.TargetFocusRotation;

            Quaternion targetRotQuaternion = Quaternion.Euler(targetRot);

            // This uses the camera default follow speed rather than the current point's speed.
            MoveCameraTo(bulletHitPos + BulletCameraProperties.TargetFocusOffset, targetRotQuaternion, BulletCameraProperties.DefaultCameraFollowSpeed * Time.unscaledDeltaTime);

            bulletHitMark.SetActive(true);

            if (IsDebugOn)
            {
                print("Focusing on bullet mark: " + isBulletHit);
            }
        }

        if (IsDebugOn)
        {
            // The point number is printed 1-based.
            print("Camera is at point: " + (curPointId + 1));
        }
    }

    //Function doing Lerp/Slerp/MoveTowards at enumartion
    void MoveCameraTo(Vector3 targetPos, Quaternion targetRot, float moveSpeed)
    {
        // For Lerp and Slerp, moveSpeed is a fraction that Unity clamps to 0–1. For MoveTowards,
        // after the boost it is a maximum distance per frame. Vector3.Slerp treats positions as
        // vectors from the world origin, so that path curves rather than running straight.
        if (BulletCameraProperties.EnumCameraMoveMethod == ClassBulletCamera.EnumCameraMoveMethods.Lerp)
        {
            cameraObj.position = Vector3.Lerp(cameraObj.position, targetPos, moveSpeed);
            cameraObj.rotation = Quaternion.Lerp(cameraObj.rotation, targetRot, moveSpeed);
        }
        else
        if (BulletCameraProperties.EnumCameraMoveMethod == ClassBulletCamera.EnumCameraMoveMethods.Slerp)
        {
            cameraObj.position = Vector3.Slerp(cameraObj.position, targetPos, moveSpeed);
            cameraObj.rotation = Quaternion.Slerp(cameraObj.rotation, targetRot, moveSpeed);
        }
        else
        if (BulletCameraProperties.EnumCameraMoveMethod == ClassBulletCamera.EnumCameraMoveMethods.MoveTowards)
        {
            // E.g. 5 × 0.016 × 50 = 4 units per frame at most; the rotation uses the same boosted
            // value as its Lerp fraction, clamped to 1.
            cameraObj.position = Vector3.MoveTowards(cameraObj.position, targetPos, moveSpeed * BulletCameraProperties.BoostCameraMoveSpeed);
            cameraObj.rotation = Quaternion.Lerp(cameraObj.rotation, targetRot, moveSpeed * BulletCameraProperties.BoostCameraMoveSpeed);
        }
    }

    //Calculates and select the camera points
    void SelectCameraPoint()
    {
        prevCamDistToCamPoint = camDistToCamPoint;

        camDistToCamPoint = Vector3.Distance(curCameraPoint.position, cameraObj.position);

        prevCamDistToBulHitPos = camDistToBulHitPos;

        camDistToBulHitPos = Vector3.Distance(bulletHitPos, cameraObj.position);

        // A null mark is skipped here, so this needs no prior FncShowHitMark call.
        if (goDistToBulHitPos < BulletProperties.BulletHitMarkDist && bulletHitMark)
        {
            bulletHitMark.SetActive(true);
        }

        if (camDistToCamPoint < minDistToPoint)
        {
            curPointId++;

            // Stepping stops at childCount - 3, never below the first point, and only the distance
            // checks reach the last two points; e.g. with 6 points, stepping stops at index 3.
            if (curPointId >= BulletCameraProperties.CameraPointsHolder.childCount - 3)
            {
                curPointId = Mathf.Max(0, BulletCameraProperties.CameraPointsHolder.childCount - 3);
            }
        }

        // This runs after the stepping, so it overrides it; e.g. last-point distance 2 and factor
        // 5 mean that within 10 units, 6 points give index 4.
        if (goDistToBulHitPos <= minDistToLastCamPoint * BulletCameraProperties.LastPointDistFactor)
        {
            curPointId = Mathf.Max(0, BulletCameraProperties.CameraPointsHolder.childCount - 2);
            if (IsDebugOn)
            {
                print("--------- 2nd last point.");
            }
        }

        if (IsDebugOn)
        {
            print("--------- Last point.");
        }

        // Reloaded every frame, so time scale and follow speed track whichever point is current.
        GetCurCameraPointData(curPointId);
    }

    //Gets camera point data
    void GetCurCameraPointData(int pointId)
    {
        // A point value above zero wins; zero or less falls back to the matching default. Both the
        // chosen child and the last child must carry BulletCameraPointHandler.
        curCameraPoint = BulletCameraProperties.CameraPointsHolder.GetChild(pointId);

        bulletCameraPointHandlerScript = curCameraPoint.GetComponent<BulletCameraPointHandler>();

        minDistToLastCamPoint = BulletCameraProperties.CameraPointsHolder.GetChild(BulletCameraProperties.CameraPointsHolder.childCount - 1).GetComponent<BulletCameraPointHandler>().MinDistToChange;

        pointMinTimeScale = bulletCameraPointHandlerScript.MinTimeScale;
        pointTimeTransitionSpeed = bulletCameraPointHandlerScript.TimeTransitionSpeed;
        pointCameraFollowSpeed = bulletCameraPointHandlerScript.CameraFollowSpeed;
        pointMinDistToChange = bulletCameraPointHandlerScript.MinDistToChange;

        if (pointMinTimeScale > 0f)
        {
            minTimeScale = pointMinTimeScale;
        }
        else
        {
            minTimeScale = BulletProperties.DefaultMinTimeScale;
        }

        if (pointTimeTransitionSpeed > 0f)
        {
            timeTransitionSpeed = pointTimeTransitionSpeed;
        }
        else
        {
            timeTransitionSpeed = BulletProperties.DefaultTimeTransitionSpeed;
        }

        if (pointCameraFollowSpeed > 0f)
        {
            cameraFollowSpeed = pointCameraFollowSpeed;
        }
        else
        {
            cameraFollowSpeed = BulletCameraProperties.DefaultCameraFollowSpeed;
        }

        if (pointMinDistToChange > 0f)
        {
            minDistToPoint = pointMinDistToChange;
        }
        else
        {
            minDistToPoint = BulletCameraProperties.DefaultMinDistToChangeTargetPoint;
        }
    }

    //Calculates distance between bullet and hit point
    void BulletDisFromMark()
    {
        // A hit counts when the bullet is within the last point's MinDistToChange or its distance
        // stops shrinking; e.g. distances 12, 8, 3, 4 trigger at 4 because 3 ≤ 4, and a bullet at
        // rest triggers too.
        prevGoDistToBulHitPos = goDistToBulHitPos;

        goDistToBulHitPos = Vector3.Distance(bulletHitPos, myTransform.position);

        if (goDistToBulHitPos <= minDistToLastCamPoint || prevGoDistToBulHitPos <= goDistToBulHitPos)
        {
            // The isBulletHit latch makes the impact handling below run once.
            if (!isBulletHit)
            {
                cameraObj.parent = null;

                BulletCameraProperties.CanFollowPoints = false;

                timerDestroyCamDelay = BulletCameraProperties.DestroyCameraDelayTime;

                isBulletHit = true;

                // Pointing at the last index makes the camera debug print report the final point.
                curPointId = BulletCameraProperties.CameraPointsHolder.childCount - 1;

                if (bulletHitMark)
                {
                    bulletHitMark.SetActive(true);
                }

                if (IsDebugOn) { print("--------- Last point."); }
                
                BulletProperties.BulletBody.SetActive(false);

                //Instantiate shatered particles at bottle here..
                if (FracturedChunkScript)
                {
                    // Fractured targets get an impact at the hit point and particles at the hit
                    // object's transform, as recorded by FnHit.
                    GenericSingleton<UiManager>.Instance.FnActivateShowPanel();

                    FracturedChunkScript.Impact(bulletHitPos, 100, 5.0f, true);
                    GameObject Particlebottle = Instantiate(GenericSingleton<ParticlesHandler>.Instance.ParticleForBottles, raycastHit.transform.position, raycastHit.transform.rotation);
                    Particlebottle.GetComponent<ParticleSystem>().Play();

                    // The glass sound plays only when the hit chunk had no TestMoveUp parent.
                    if (!testMoveUpScript)
                    {
                        GenericSingleton<UiManager>.Instance.FnGlassSound();
                    }

                    StartCoroutine(GenericSingleton<ScManager>.Instance.FnPlayCrowdSound(false));

                    GenericSingleton<UiManager>.Instance.FnTargetWinCondition();
                }
                else //For simple targets....
                {
                    GenericSingleton<UiManager>.Instance.FnActivateShowPanel();

                    // Simple targets place particles at the hit mark, so bulletHitMark must be set
                    // by this point.
                    GameObject Particletarget = Instantiate(GenericSingleton<ParticlesHandler>.Instance.ParticleForTargets, bulletHitMark.transform.position, bulletHitMark.transform.rotation);
                    Particletarget.GetComponent<ParticleSystem>().Play();

                    GenericSingleton<UiManager>.Instance.FnWoodSound();

                    StartCoroutine(GenericSingleton<ScManager>.Instance.FnPlayCrowdSound(false));

                    GenericSingleton<UiManager>.Instance.FnTargetWinCondition();

                    Destroy(Particletarget,3f);
                }
            }
        }
    }  
    
    //Function is called from the ConditionalRaycast script. Get all hit data from this function.
    public void FnHit(RaycastHit hit)
    {
        // Stores the hit so that BulletDisFromMark can measure toward hit.point.
        GenericSingleton<UiManager>.Instance.TimeStop = true;

        //Store some data of hit object.
        raycastHit = hit;

        bulletHitPos = hit.point;

        if (hit.collider.GetComponent<FracturedChunk>())
        {
            FracturedChunkScript = hit.collider.GetComponent<FracturedChunk>();

            testMoveUpScript = hit.collider.GetComponent<FracturedChunk>().GetComponentInParent<TestMoveUp>();
        }
        else
        {
            // Clearing the chunk reference sends a later impact down the simple-target branch.
            FracturedChunkScript = null;
        }
    }

    //Custom timer function (use unscaled time since timescale changes while running).
    void CustomTimer()
    {
        // The countdown fires only when it drops below zero; clamping it to 0 then idles the outer
        // check. A lifetime expiry ends the bullet like a hit and starts the reset delay.
        if (timerBulletLife > 0)
        {
            timerBulletLife -= Time.unscaledDeltaTime;

            if (timerBulletLife < 0f)
            {
                timerBulletLife = 0f;

                if (IsDebugOn) { print("bulletLifeTimer is 0."); }

                cameraObj.parent = null;

                isBulletHit = true;

                BulletProperties.BulletBody.SetActive(false);

                timerDestroyCamDelay = BulletCameraProperties.DestroyCameraDelayTime;
            }
        }

        if (timerDestroyCamDelay > 0f)
        {
            timerDestroyCamDelay -= Time.unscaledDeltaTime;

            if (timerDestroyCamDelay < 0f)
            {
                timerDestroyCamDelay = 0f;

                if (IsDebugOn) { print("camtimer is 0."); }

                // Reattaches the camera and restores the original time values captured in Awake.
                cameraObj.parent = cameraHolder;

                Time.timeScale = orgTimeScale;
                Time.fixedDeltaTime = orgFixedDeltaTime;

                // Deactivating stops further Update calls, but the remaining statements in this
                // call still run; a later re-enable reruns OnEnable.
                gameObject.SetActive(false);

                GenericSingleton<ScManager>.Instance.CanReload = true;

                GenericSingleton<UiManager>.Instance.TimeStop = false;

                // For each Target found in Awake, its SplineAnimator is re-enabled if it has one,
                // and the UI canvas is switched back on.
                for (int i = 0; i < enemytargetObjects.Length; i++)
                {
                    if (enemytargetObjects[i].transform.GetComponent<SplineAnimator>())
                    {
                        enemytargetObjects[i].transform.GetComponent<SplineAnimator>().enabled = true;

                        GenericSingleton<UiManager>.Instance.ControlFreakcanvas.GetComponent<Canvas>().enabled = true;
                    }
                }    
            }
        }
    }
}
