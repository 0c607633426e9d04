/*
 * Produces a direction vector each physics step. In the editor or web player it comes from the
 * input axes; on devices it comes from a low-pass filtered accelerometer, mapped into the plane
 * set by camLook. Awake registers a single static instance, and the static accessors read it,
 * assuming it exists.
 */
using System;
using UnityEngine;

public enum CameraLook
{
    XY,
    XZ
}

[Serializable]
public class TiltUtils : MonoBehaviour
{
    [NonSerialized]
    public static TiltUtils instance;

    public CameraLook camLook = CameraLook.XZ;

    /// <summary>
    /// The fraction the filter moves toward each new reading: at 0.1, a jump from 0 to 1 gives 0.1,
    /// then 0.19, then 0.271.
    /// </summary>
    public float sensitivity = 0.1f;


    private Vector3 lowPassValue = Vector3.zero;

    private Vector3 dir;

    public virtual void Awake()
    {
        if (instance != null) print("Only one instance of the TiltUtils script in a scene is allowed");
        else instance = this;
    }

    public virtual void Start()
    {
        // Seeding with the current reading keeps the filter from ramping up from zero.
        lowPassValue = Input.acceleration;
    }

    public virtual void FixedUpdate()
    {
        dir = Vector3.zero;

        if (Application.isEditor || Application.isWebPlayer)
        {
            if (camLook == CameraLook.XZ)
            {
                dir.x = Input.GetAxis("Horizontal");
                dir.z = Input.GetAxis("Vertical");
            }
            else if (camLook == CameraLook.XY)
            {
                dir.x = Input.GetAxis("Horizontal");
                dir.y = Input.GetAxis("Vertical");
            }
        }
        else
        {
            Vector3 lowPass = this.LowPassFilterAccelerometer();
            if (camLook == CameraLook.XZ)
            {
                // The device's y tilt drives negative x, and its x tilt drives the second axis of
                // the chosen plane.
                dir.x = -lowPass.y;
                dir.z = lowPass.x;
            }
            else if (camLook == CameraLook.XY)
            {
                dir.x = -lowPass.y;
                dir.y = lowPass.x;
            }
        }
    }

    public static CameraLook cameraLook()
    {
        return TiltUtils.instance.camLook;
    }

    public static Vector3 tiltDirection()
    {
        return TiltUtils.tiltDirection(true);
    }

    public static Vector3 tiltDirection(bool normalized)
    {
        // Only vectors longer than 1 are normalized, so smaller tilts keep their magnitude.
        if (normalized && TiltUtils.instance.dir.sqrMagnitude > 1)
            return TiltUtils.instance.dir.normalized;
        else
            return TiltUtils.instance.dir;
    }


    private Vector3 LowPassFilterAccelerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, sensitivity);

        return lowPassValue;
    }

    public virtual void Main()
    {
    }
}
