/*
 * Stores its starting position and two UiManager objects in Awake, gathers every object tagged
 * Target in Start, and while IsMove is true keeps the ControlFreakcanvas Canvas disabled each
 * frame.
 */
using UnityEngine;
public class TargetPosition : MonoBehaviour
{

    [HideInInspector]
    public Vector3 StartPosition, Endposition;
    public bool IsMove;
    public float CameraMoveTime;
    Vector3 targetpos;

    public Vector3 TargetOffset;
    GameObject[] EnemyTarget;
    GameObject pnl_showScore, FPSWeapon;
    float Timer;
    public float distance;
    public float smooth = .5f;
    void Awake()
    {
        // pnl_ShowScore is replaced in UiManager's own Awake, so the value read here depends on
        // which Awake runs first.
        fnGetGameObjects();
        StartPosition = transform.position;
    }


    // Use this for initialization
    void Start()
    {
        EnemyTarget = GameObject.FindGameObjectsWithTag("Target");
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMove)
        {
            GenericSingleton<UiManager>.Instance.ControlFreakcanvas.GetComponent<Canvas>().enabled=false;
        }
    }

    void OnEnable()
    {
    }

    public void FnTargetCameraMove(Vector3 pos)
    {

    }
    void FnMoveCamera()
    {

    }

    void fnGetGameObjects()
    {
        pnl_showScore = GenericSingleton<UiManager>.Instance.pnl_ShowScore;
        FPSWeapon = GenericSingleton<UiManager>.Instance.FPSWeapon;
    }

}
