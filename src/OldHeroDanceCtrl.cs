/*
 * Rocks the object back and forth about the world point of local (0, -0.5, -0.5) around its left
 * axis: a 90 degree rotation is started with duration 0.5 and stepped each frame, and each time
 * one finishes the opposite one starts 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class OldHeroDanceCtrl : MonoBehaviour
{

    Rotation rotation;
    Vector3 axis, pivot;
    float deltaAngle;

    // Use this for initialization
    void Start()
    {
        pivot = transform.TransformPoint(0, 1.0f/-2.0f, 1.0f/-2.0f);
        axis = transform.TransformDirection(Vector3.left);
        deltaAngle = 90.0f;

        rotation = new Rotation();
        rotation.Start(transform, pivot, axis, deltaAngle, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if(!rotation.IsDone)
        {
            rotation.Step();
            if(rotation.IsDone)
            {
                // No stepping happens during the pause, because IsDone stays true until the
                // reverse rotation starts.
                StartCoroutine(StartReverseRotation(0.2f));
            }
        }
    }

    IEnumerator StartReverseRotation(float delayTime)
    {
        if (delayTime > 0)
            yield return new WaitForSeconds(delayTime);

        deltaAngle *= -1;
        float duration = (deltaAngle > 0) ? 0.5f : 0.5f;
        rotation.Start(transform, pivot, axis, deltaAngle, duration);
    }
}
