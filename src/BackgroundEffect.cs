/*
 * Each frame, scrolls the renderer's main texture offset by the tilt direction times SCROLL_SPEED.
 * Example: a tilt of (1, 0) shifts the offset by 0.01 along x per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundEffect : MonoBehaviour
{
	private float SCROLL_SPEED;

	private Vector3 dir;

	public BackgroundEffect()
	{
		SCROLL_SPEED = 0.01f;
	}

	public virtual void Update()
	{
		dir = TiltUtils.tiltDirection();
		base.renderer.material.mainTextureOffset += new Vector2(dir.x * SCROLL_SPEED, dir.y * SCROLL_SPEED);
	}

	public virtual void Main()
	{
	}
}
