/*
 * While enable is set, each frame scales the tilt from TiltUtils, offsets it by initialPos, and
 * eases the camera towards that point. The depth axis is kept at its current value.
 * TiltUtils.cameraLook chooses whether tilt maps onto the XZ plane or the XY plane.
 */
using System;
using UnityEngine;

/// <summary>
/// Moves the camera towards a tilt-driven point around initialPos and keeps it aimed at
/// initialLook. min and max bound negative and positive tilt separately per axis.
/// </summary>
[Serializable]
public class CameraTilt : MonoBehaviour
{
	public Vector3 initialPos;

	public Vector3 initialLook;

	public Vector2 min;

	public Vector2 max;

	public bool enable;

	private Vector3 dir;

	public CameraTilt()
	{
		initialPos = new Vector3(0f, 0f, -10f);
		initialLook = new Vector3(0f, 0f, 0f);
		min = new Vector2(-1f, -1f);
		max = new Vector2(1f, 1f);
		enable = true;
	}

	public virtual void Update()
	{
		if (enable)
		{
			dir = TiltUtils.tiltDirection();
			if (TiltUtils.cameraLook() == CameraLook.XZ)
			{
				if (dir.x >= 0f)
				{
					dir.x *= max.x;
				}
				else
				{
					// min holds the negative bounds, so negating it keeps the sign: a tilt of -0.5
					// with min.x of -2 gives -1.
					dir.x *= -min.x;
				}
				if (dir.z >= 0f)
				{
					dir.z *= max.y;
				}
				else
				{
					dir.z *= -min.y;
				}
				dir.x += initialPos.x;
				// In XZ the camera height stays at its current y, so only the plane position
				// moves.
				dir.y = base.transform.position.y;
				dir.z += initialPos.z;
			}
			else if (TiltUtils.cameraLook() == CameraLook.XY)
			{
				if (dir.x >= 0f)
				{
					dir.x *= max.x;
				}
				else
				{
					dir.x *= -min.x;
				}
				if (dir.y >= 0f)
				{
					dir.y *= max.y;
				}
				else
				{
					dir.y *= -min.y;
				}
				dir.x += initialPos.x;
				dir.y += initialPos.y;
				dir.z = base.transform.position.z;
			}
			// A Lerp factor of 0.1 covers a tenth of the remaining gap each frame; with a gap of
			// 2, the camera moves 0.2.
			base.transform.position = Vector3.Lerp(base.transform.position, dir, 0.1f);
			if (TiltUtils.cameraLook() == CameraLook.XZ)
			{
				// The up vector matches the plane: forward for an XZ view, up for an XY view.
				base.transform.LookAt(initialLook, Vector3.forward);
			}
			else if (TiltUtils.cameraLook() == CameraLook.XY)
			{
				base.transform.LookAt(initialLook, Vector3.up);
			}
		}
	}

	public virtual void Main()
	{
	}
}
