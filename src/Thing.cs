/*
 * Base component that caches common components and the starting pose.
 */
using UnityEngine;

public class Thing : MonoBehaviour
{

    protected Transform    myTransform;        //Local caches
    protected Animator     myAnimator;
    protected Animation    myAnimation;
    protected Rigidbody    myRigidbody;
    protected AudioSource  myAudioSource;

    protected Vector3      myStartPos;
    protected Quaternion   myStartRot;

    public bool IsAlive = true;

    public void Awake()
    {
        // Each cache is filled only when empty, so a repeat call keeps existing references.
        if (!myTransform)
            myTransform = transform;
        if (!myAnimator)
            myAnimator = GetComponent<Animator>();
        if (!myAnimation)
            myAnimation = GetComponent<Animation>();
        if (!myRigidbody)
            myRigidbody = GetComponent<Rigidbody>();
        if (!myAudioSource)
            myAudioSource = GetComponent<AudioSource>();

        // Position and rotation are recorded again on every call.
        myStartPos = myTransform.position;
        myStartRot = myTransform.rotation;
    }
}
