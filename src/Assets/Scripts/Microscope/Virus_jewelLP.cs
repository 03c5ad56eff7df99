/*
 * A jewel that recoils from each new press anywhere on screen. It punches its position away from
 * the press point, harder the closer the press is, and it plays a poke sound when rotate is off.
 */
using UnityEngine;
using DG.Tweening;

public class Virus_jewelLP : MonoBehaviour
{
    Vector3 lastFingerPos;

    Camera virusCam;

    public bool rotate = true;

    void Start()
    {
        // The camera is looked up two levels up the hierarchy, which is the same parent under
        // which VirusWatchManager finds its camera.
        virusCam = transform.parent.parent.GetComponentInChildren<Camera>();
    }

    void Update()
    {
        if (rotate)
        {
            transform.Rotate(Vector3.up + Vector3.right, 20 * Time.deltaTime);
        }

        // && binds tighter than ||, so either a single touch that has just begun or a mouse press
        // triggers this.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
        {
            lastFingerPos = calculateFingerPos();
            // Strength is 2 minus the distance clamped to 0..2. A press 0.5 away gives 1.5; a
            // press 2 or more away gives 0, so there is no punch.
            Vector3 dir = (lastFingerPos - transform.position).normalized * (2 - Mathf.Clamp(Vector3.Distance(lastFingerPos, transform.position), 0, 2));
            // The negative factor pushes the jewel away from the press point.
            transform.DOPunchPosition(-0.3f * dir, 0.4f, 20);
            if (!rotate)
            {
                MicroscopeZenith microscope = (MicroscopeZenith)R.get.objHolder.currentObject;
                microscope.pokeSound2();
            }
        }
    }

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
}
