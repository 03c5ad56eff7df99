/*
 * Lets the player swipe a view sideways to step through three zoom levels, found as children
 * zoom1, zoom2 and zoom3 of this object's parent. While a single touch or the mouse button is
 * held, Update eases this transform's x toward the finger plus the grab offset. On release, the
 * view either starts a 0.2 s DOTween slide to x = ±10, if it was dragged past ±3.4 or flicked fast
 * enough, or it eases back to the local origin. EndZoomTransition then moves currentZoom by dir,
 * shows only that zoom and puts the view on the opposite side.
 */
using UnityEngine;
using DG.Tweening;

public class VirusWatchManager : MonoBehaviour
{
    Vector3 lastFingerPos;
    Vector3 offset;

    Camera virusCam;

    /// <summary>
    /// Always three entries, filled in Start; currentZoom indexes it and the release checks keep it
    /// within 0..2.
    /// </summary>
    Transform[] zooms;
    Vector3 targetPos;

    bool wasHeld;
    /// <summary>
    /// True while a slide tween runs; Update then ignores all drag input until EndZoomTransition
    /// clears it.
    /// </summary>
    bool transition;
    int currentZoom;
    /// <summary>
    /// +1 moves to the next zoom (slide to -10), -1 to the previous one (slide to +10).
    /// </summary>
    int dir;
    /// <summary>
    /// Per-frame x movement during a drag; on release it serves as the flick speed.
    /// </summary>
    float deltaX;
    float previousX;

    void Start()
    {
        Debug.Log("hmm");
        virusCam = transform.parent.GetComponentInChildren<Camera>();
        zooms = new Transform[3];
        zooms[0] = transform.parent.Find("zoom1");
        zooms[1] = transform.parent.Find("zoom2");
        zooms[2] = transform.parent.Find("zoom3");
        // Each microbe records its randomized pose here, before the zooms are hidden, so its
        // OnEnable can restore that pose later.
        foreach (Virus_bacteria vi in transform.parent.GetComponentsInChildren<Virus_bacteria>())
        {
            vi.Init();
        }
        Debug.Log("hi hi");
        for (int i = 0; i < zooms.Length; i++)
        {
            zooms[i].gameObject.SetActive(false);
        }
        Debug.Log("okie");
        // The component starts disabled, so Update does not run until it is enabled again.
        enabled = false;
    }

    void Update()
    {
        if (transition)
        {

        }
        else if (Input.touchCount == 1)
        {
            lastFingerPos = calculateFingerPos();

            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // Keeps the point that was grabbed under the finger, so the view does not jump to
                // the finger's position.
                offset = transform.position - lastFingerPos;
                wasHeld = true;
            }
            targetPos = lastFingerPos + offset;
            // Only x follows the finger; y and z stay where they are.
            targetPos = new Vector3(targetPos.x, transform.position.y, transform.position.z);
            // Moves about 10·dt of the remaining gap each frame; at 60 fps that is roughly 17%.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 10);

            deltaX = transform.position.x - previousX;
            previousX = transform.position.x;
        }
        else if (Input.GetMouseButton(0))
        {
            lastFingerPos = calculateFingerPos();

            if (Input.GetMouseButtonDown(0))
            {
                offset = transform.position - lastFingerPos;
                wasHeld = true;
            }
            targetPos = lastFingerPos + offset;
            targetPos = new Vector3(targetPos.x, transform.position.y, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 10);

            deltaX = transform.position.x - previousX;
            previousX = transform.position.x;
        }
        else
        {
            if (wasHeld)
            {
                // The distance checks come before the flick checks; a drag past -3.4 advances,
                // unless the view is already on the last zoom.
                if (transform.localPosition.x < -3.4f && currentZoom < zooms.Length - 1)
                {
                    dir = 1;
                    transform.DOLocalMoveX(-10, 0.2f).OnComplete(EndZoomTransition);
                    transition = true;
                }
                else
                if (transform.localPosition.x > 3.4f && currentZoom > 0)
                {
                    dir = -1;
                    transform.DOLocalMoveX(10, 0.2f).OnComplete(EndZoomTransition);
                    transition = true;
                }
                else
                if (deltaX < -5 * Time.deltaTime && currentZoom < zooms.Length - 1)
                {
                    dir = 1;
                    transform.DOLocalMoveX(-10, 0.2f).OnComplete(EndZoomTransition);
                    transition = true;
                }
                else
                if (deltaX > 5 * Time.deltaTime && currentZoom > 0)
                {
                    dir = -1;
                    transform.DOLocalMoveX(10, 0.2f).OnComplete(EndZoomTransition);
                    transition = true;
                }
                else
                {
                    targetPos = new Vector3(0, 0, transform.localPosition.z);
                    transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Time.deltaTime * 7);
                }

                wasHeld = false;
            }
            // Runs every frame without input, including the release frame, so the view keeps
            // drifting back to the center at rate 7.
            targetPos = new Vector3(0, 0, transform.localPosition.z);
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Time.deltaTime * 7);
        }

        // Parallax: the visible zoom shifts by -0.15 times the view's x. For example, a view x of
        // 4 puts the zoom at -0.6.
        zooms[currentZoom].localPosition = new Vector3(-0.15f * transform.localPosition.x, zooms[currentZoom].localPosition.y, zooms[currentZoom].localPosition.z);
    }

    void EndZoomTransition()
    {
        currentZoom += dir;
        for (int i = 0; i < zooms.Length; i++)
        {
            if (i == currentZoom)
            {
                zooms[i].gameObject.SetActive(true);
            }
            else
            {
                zooms[i].gameObject.SetActive(false);
            }
        }
        // The view reappears on the far side. After a forward slide to -10 it appears at +10, and
        // the idle easing brings it back to 0.
        transform.localPosition = new Vector3(10 * dir, transform.localPosition.y, transform.localPosition.z);

        transition = false;
    }

    /// <summary>
    /// Projects the screen point to world space at this object's distance from the camera. It reads
    /// the first touch on iOS and Android, and the mouse elsewhere.
    /// </summary>
    Vector3 calculateFingerPos()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return virusCam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, Vector3.Distance(transform.position, virusCam.transform.position)));
        }
        else
        {
            return virusCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Vector3.Distance(transform.position, virusCam.transform.position)));
        }
    }

    /// <summary>
    /// Shows only the current zoom; it does not re-enable this component.
    /// </summary>
    public void activate()
    {
        for (int i = 0; i < zooms.Length; i++)
        {
            if (i == currentZoom)
            {
                zooms[i].gameObject.SetActive(true);
            }
            else
            {
                zooms[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every zoom and disables the component, which stops Update.
    /// </summary>
    public void disactivate()
    {
        for (int i = 0; i < zooms.Length; i++)
        {
            zooms[i].gameObject.SetActive(false);
        }
        enabled = false;
    }
}
