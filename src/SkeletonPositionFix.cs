/*
 * Pins this object to a fixed world position every frame, after Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkeletonPositionFix : MonoBehaviour
{


    void Start()
    {
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        transform.position = new Vector3(-0.15f, -0.9f, 0.0f);
    }

}
