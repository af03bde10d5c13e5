// Stand-in for the spline kit's SplineAnimator (not the kit): a behaviour whose enabled state is all that
// the game uses.
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
}
