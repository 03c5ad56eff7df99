/*
 * A crystal ball that drives a SpinningInput found in the scene and fades a shader gradient as it
 * tilts. The gradient follows how far both the ball and a child direction marker are tilted from
 * world forward. An inner disc is turned every frame to face a fixed point. The SpinningInput
 * catches input only while the ball is focused; it is shown on start and hidden on removal and on
 * the map. Trails are off except from 0.4 s after focusing until focus is quit. Once OkSecret has
 * been called, quitting focus records the Ball secret.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Crystalball : ObjectBase
{
    MeshRenderer mr;

    Transform forwardAxis, disc;
    SpinningInput insideElements;
    bool okSecret;
    Transform line1, line2, line3;

    public Crystalball() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        mr = transform.Find("crystalBall_sphere").GetComponent<MeshRenderer>();
        forwardAxis = transform.Find("transitionDirection");

        disc = transform.Find("renderTexture");
        line1 = transform.Find("renderTexture/line1");
        line2 = transform.Find("renderTexture/line2");
        line3 = transform.Find("renderTexture/line3");
        // Takes the first SpinningInput in the scene, not a child of this ball. It has to be
        // active at this point, since FindObjectOfType skips inactive objects.
        insideElements = FindObjectOfType<SpinningInput>();
        // The elements stay hidden until OnStart activates them.
        insideElements.gameObject.SetActive(false);
        listFocusAngles = new List<Vector3>();
        listFocusAngles.Add(new Vector3(-65, 178f, 165f));
        foreach (TrailRenderer tr in transform.GetComponentsInChildren<TrailRenderer>())
            tr.enabled = false;
        insideElements.Init(this);
    }

    protected override void Update()
    {
        base.Update();
        // 1 - dot is 0 when facing world forward and 1 at 90°, and Clamp01 caps it at 1. Example:
        // a 60° tilt gives 1 - 0.5 = 0.5.
        float ballTilt = Mathf.Clamp01(1 - Vector3.Dot(Vector3.forward, transform.forward));
        float axisTilt = Mathf.Clamp01(1 - Vector3.Dot(Vector3.forward, forwardAxis.forward));
        // Min lets the gradient grow only as far as the less tilted of the ball and the marker.
        mr.material.SetFloat("_progGradient", Mathf.Min(ballTilt, axisTilt));
        // Runs every frame so the disc keeps facing (0,0,-20), with -X as up, whatever the ball's
        // rotation.
        disc.LookAt(new Vector3(0f, 0f, -20f), -Vector3.right);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!onFocus)
        {
            SetFocus(1.6f);
            insideElements.catchInput = true;
            insideElements.resetStartingProgression();
            // Trails are cleared and then enabled after 0.4 s, so points gathered before then are
            // not drawn.
            StartCoroutine("waitForFinishFocus");
        }
    }

    public override void QuitFocus()
    {
        base.QuitFocus();
        insideElements.catchInput = false;
        foreach (TrailRenderer tr in transform.GetComponentsInChildren<TrailRenderer>())
            tr.enabled = false;
        line1.DOScale(0.3f, 0.7f).SetEase(Ease.OutSine);
        line2.DOScale(0.3f, 0.6f).SetEase(Ease.OutSine);
        line3.DOScale(0.3f, 0.5f).SetEase(Ease.OutSine);
        // Writes the secret once; it is skipped when it already equals 99.
        if (okSecret && R.get.saveManager.listSecrets["Ball"] != 99)
        {
            R.get.saveManager.UpdateSecret("Ball", 99);
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        mr.material.SetFloat("_progGradient", 0f);
        mr.material.SetColor("_solidColor", R.get.paletteManager.GetMainColorFromPalette(R.get.paletteManager.currentPalette));
        insideElements.gameObject.SetActive(true);
        insideElements.Activate();
        foreach (TrailRenderer tr in transform.GetComponentsInChildren<TrailRenderer>())
            tr.enabled = false;
        disc.LookAt(new Vector3(0f, 0f, -20f), -Vector3.right);
    }

    IEnumerator waitForFinishFocus()
    {
        yield return new WaitForSeconds(0.4f);
        foreach (TrailRenderer tr in transform.GetComponentsInChildren<TrailRenderer>())
        {
            tr.Clear();
            tr.enabled = true;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
        mr.material.SetFloat("_progGradient", 0f);
        insideElements.gameObject.SetActive(false);
    }

    public override void GoMap()
    {
        base.GoMap();
        insideElements.gameObject.SetActive(false);
        line1.gameObject.SetActive(false);
        line2.gameObject.SetActive(false);
        line3.gameObject.SetActive(false);
    }

    public override void LeaveMap()
    {
        base.LeaveMap();
        insideElements.gameObject.SetActive(true);
        line1.gameObject.SetActive(true);
        line2.gameObject.SetActive(true);
        line3.gameObject.SetActive(true);
    }

    public void OkSecret()
    {
        okSecret = true;
    }
}
