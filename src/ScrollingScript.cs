/*
 * Drags an object horizontally with the cursor and lets it coast after release. It also keeps its
 * rendered width between limits taken from the screen edges. Start measures the combined renderer
 * bounds and turns the margins into world x limits. Each LateUpdate then reads CursorUtils: a held
 * cursor moves the object, the release frame records a velocity and a time, and later frames decay
 * that velocity. The edge clamp runs last every frame and zeroes the velocity whenever it pushes
 * the object back.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollingScript : MonoBehaviour
{
    private float SCROLL_SPEED = 0.01f;
    private float INERTIA_DURATION = 2f;
    private int MIN_DELTA_POSITION = 5;
    private int MIN_DELTA_POS_AUTOSCROLL = 10;

    public float minBound = -10f;
    public float maxBound = 10f;

    private bool moved = false;

    private int scrollVelocity;
    private float timeTouchPhaseEnded;

    private Bounds bounds;

    public virtual void Start()
    {
        //init
        bounds = new Bounds(gameObject.transform.position, Vector3.zero);

        //find mesh bounds
        foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
        {
            bounds.Encapsulate(r.bounds);
        }
        //in local space, as LateUpdate places them with TransformPoint
        bounds.min = transform.InverseTransformPoint(bounds.min);
        bounds.max = transform.InverseTransformPoint(bounds.max);

        //sets mesh data to screen corners
        minBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject))).x + minBound;
        maxBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject))).x - maxBound;
    }


    public virtual bool isMoved()
    {
        return moved;
    }

    public virtual void LateUpdate()
    {
        if (CursorUtils.hitState() == HitState.DownNoChange && !PopupManager.isPopupActive())
        {
            // Cursor moves under 5 are ignored; a 20 pixel drag moves the object 20 × 0.01 = 0.2
            // units.
            if (Mathf.Abs(CursorUtils.deltaPosition().x) >= MIN_DELTA_POSITION)
            {
                moved = true;
                Vector3 position = transform.position;
                position.x = transform.position.x + (CursorUtils.deltaPosition().x * SCROLL_SPEED);
                transform.position = position;
            }
        }

        if (CursorUtils.hitState() == HitState.Up && !PopupManager.isPopupActive())
        {
            // Only a final move of at least 10 starts coasting. The velocity is the last cursor
            // delta per second, truncated to int.
            if (Mathf.Abs(CursorUtils.deltaPosition().x) >= MIN_DELTA_POS_AUTOSCROLL)
                scrollVelocity = (int) (CursorUtils.deltaPosition().x/CursorUtils.deltaTime());
            else
                scrollVelocity = 0;
            timeTouchPhaseEnded = Time.time;
        }

        if (CursorUtils.hitState() == HitState.UpNoChange && !PopupManager.isPopupActive())
        {
            moved = false;
            if (scrollVelocity != 0)
            {
                // Lerp clamps t to 0–1, so with a 2 second duration the speed is halved 1 second
                // after release and is zero from 2 seconds on.
                float t = (Time.time - timeTouchPhaseEnded) / INERTIA_DURATION;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                Vector3 position = transform.position;
                position.x = transform.position.x + (frameVelocity * Time.deltaTime * SCROLL_SPEED);
                transform.position = position;
                if (t >= INERTIA_DURATION)
                    scrollVelocity = 0;
            }
        }

        // If the content's left edge has moved right of minBound, the object shifts back by the
        // overshoot. For example, an edge at -3 with minBound -4 moves it 1 unit left.
        if (transform.TransformPoint(bounds.min).x > minBound)
        {
            float offset = transform.TransformPoint(bounds.min).x - minBound;
            Vector3 position = transform.position;
            position.x = transform.position.x - offset;
            transform.position = position;
            scrollVelocity = 0;
        }

        if (transform.TransformPoint(bounds.max).x < maxBound)
        {
            float offset = maxBound - transform.TransformPoint(bounds.max).x;
            Vector3 position = transform.position;
            position.x = transform.position.x + offset;
            transform.position = position;
            scrollVelocity = 0;
        }

    }

    public virtual void Main()
    {
    }
}
