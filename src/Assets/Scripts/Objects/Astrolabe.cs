/*
 * An armillary whose animation frame works as a three-way selector between palettes, links and
 * loop sounds. While focused, horizontal drags add to hardTickAnim, clamped to ±1.1, and
 * lerpTickAnim eases toward it. FixedUpdate poses the "armillary1" clip at |lerpTickAnim|, mirrors
 * the x scale for negative values and blends the palette. QuitFocus snaps the value to -1, 0 or 1
 * when it is close enough; anywhere in between, all three links are turned off. OnStart picks the
 * starting value from the microscope object visited last.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Astrolabe : ObjectBase
{
    public Animation anim;

    /// <summary>
    /// hardTickAnim is the raw drag target, lerpTickAnim is its smoothed value, and
    /// lastLerpTickAnim is the previous frame's value, used for change detection.
    /// </summary>
    public float hardTickAnim;
    public float lastLerpTickAnim;
    public float lerpTickAnim;

    /// <summary>
    /// Set when OnStart begins at ±1; the next focus then tweens back to 0 before drag control
    /// resumes.
    /// </summary>
    bool shouldTweenColorOnFocus;
    /// <summary>
    /// While false, FixedUpdate stops posing the animation; this covers the tween back to 0.
    /// </summary>
    bool okLerpAnim;
    /// <summary>
    /// True during the intro tween from InitFromShortcut. Clicks are ignored then, and ForceAnim
    /// runs every fixed step.
    /// </summary>
    bool onForceAnimShortcut;

    AudioSource loopZenith;
    AudioSource loopRuin;
    AudioSource changePaletteClip;

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        // SetFocus rotates to whichever of these two orientations is closest.
        listFocusAngles = new List<Vector3>();
        listFocusAngles.Add(new Vector3(-76, 160, 140));
        listFocusAngles.Add(new Vector3(-75, 168, -40));
        anim = GetComponent<Animation>();

        changePaletteClip = R.get.sound.Get(name, 3);

        loopZenith = R.get.sound.Get(name, 4);
        loopZenith.loop = true;

        loopRuin = R.get.sound.Get(name, 5);
        loopRuin.loop = true;
    }

    protected override void Update()
    {
        base.Update();
        if (onFocus)
        {
            lastLerpTickAnim = lerpTickAnim;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (R.get.objHolder.deltaTouch.x != 0)
                {
                    // Touch and mouse use different factors and signs for the same drag (-3 for
                    // touch against 0.4 for the mouse).
                    hardTickAnim += Time.deltaTime * -3f * R.get.objHolder.deltaTouch.x;
                }
            }
            else
            {
                if (Input.GetAxis("Mouse X") != 0 && Input.GetMouseButton(0))
                {
                    hardTickAnim += Time.deltaTime * 0.4f * Input.GetAxis("Mouse X");
                }
            }

            // The ±1.1 clamp lets the target go a little past ±1; the animation uses the absolute
            // value.
            hardTickAnim = Mathf.Clamp(hardTickAnim, -1.1f, 1.1f);
            // For example, with hardTickAnim at 1 and lerpTickAnim at 0, the first frame at 60 fps
            // reaches about 0.17.
            lerpTickAnim = Mathf.Lerp(lerpTickAnim, hardTickAnim, Time.deltaTime * 10);
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        lerpTickAnim = 0;
        hardTickAnim = 0;
        lastLerpTickAnim = 0;

        ForceAnim();
        // Palettes 5, 6 and 7 are the ones that QuitFocus sets at 0, 1 and -1.
        R.get.paletteManager.InitLerpPalette(5, 6, 7, 0);
        if (R.get.map.lastVisitedObject1 == R.get.getID["MicroscopeRuin"])
        {
            lerpTickAnim = 1;
            shouldTweenColorOnFocus = true;

            listLinks[0].Deactivate();
            listLinks[1].Deactivate();
            listLinks[2].Deactivate();

            currentLoop = loopRuin;
        }
        else if (R.get.map.lastVisitedObject1 == R.get.getID["MicroscopeZenith"])
        {
            lerpTickAnim = -1;
            shouldTweenColorOnFocus = true;

            listLinks[0].Deactivate();
            listLinks[1].Deactivate();
            listLinks[2].Deactivate();

            currentLoop = loopZenith;
        }
        else
        {
            lerpTickAnim = 0;
            shouldTweenColorOnFocus = false;

            listLinks[0].Deactivate();
            listLinks[1].Deactivate();
            listLinks[2].Activate();

            currentLoop = loopClip;
        }

        // Applies the starting blend so the palette matches the chosen pose.
        R.get.paletteManager.LerpPalette(lerpTickAnim);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        R.get.paletteManager.ResetLerpPalette();
    }

    public override void SetFocus(float scaleFocus)
    {
        // The focus scale is always 1.28, whatever value is passed in.
        scaleFocus = 1.28f;

        if (onFocus)
            return;

        R.get.sound.focusObject.Play();

        // Compares Euler-angle triples as vectors with Vector3.Angle; Init always supplies two
        // candidates.
        float closestAngle = 999;
        int index = -1;
        for (int i = 0; i < listFocusAngles.Count; i++)
        {
            if (Vector3.Angle(transform.rotation.eulerAngles, listFocusAngles[i]) < closestAngle)
            {
                closestAngle = Vector3.Angle(transform.rotation.eulerAngles, listFocusAngles[i]);
                index = i;
            }
        }
        R.get.objHolder.FreezeRotation();

        saveAngleBeforeFocus = transform.rotation.eulerAngles;
        transform.DORotate(listFocusAngles[index], 0.4f).SetEase(Ease.OutQuad);
        // A negative value mirrors x, matching the mirrored pose that FixedUpdate applies.
        if (lerpTickAnim < 0)
        {
            transform.DOScale(new Vector3(-scaleFocus, scaleFocus, scaleFocus), 0.4f).SetEase(Ease.OutQuad);
        }
        else
        {
            transform.DOScale(new Vector3(scaleFocus, scaleFocus, scaleFocus), 0.4f).SetEase(Ease.OutQuad);
        }
        
        onFocus = true;

        if (shouldTweenColorOnFocus)
        {
            okLerpAnim = false;
            shouldTweenColorOnFocus = false;

            // Tweens the value to 0 over 0.3 s; SetLerpAnimOk then hands control back to
            // FixedUpdate.
            DOTween.To(()=>lerpTickAnim, x=>lerpTickAnim = x, 0, 0.3f).SetEase(Ease.OutSine).OnComplete(SetLerpAnimOk);
        }
        else
        {
            okLerpAnim = true;
        }
        R.get.uiManager.ShowFocusMenu();
        R.get.uiManager.HideButtonMap();
    }

    void SetLerpAnimOk()
    {
        okLerpAnim = true;
    }

    void FixedUpdate()
    {
        // Stopping and replaying each step, then setting normalizedTime, holds the clip at
        // |lerpTickAnim|. OnClick sets the speeds to 0 so the clip does not advance.
        anim.Stop();
        if (onFocus)
        {
            if (okLerpAnim)
            {
                if (lerpTickAnim < 0)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * -1, transform.localScale.y, transform.localScale.z);
                }
                else
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                }
                anim.Play();
                anim["armillary1"].normalizedTime = Mathf.Abs(lerpTickAnim);
            }

            // The palette is re-blended only when Update changed the value.
            if (lerpTickAnim != lastLerpTickAnim)
            {
                R.get.paletteManager.LerpPalette(lerpTickAnim);
            }
        }
        if (onForceAnimShortcut)
        {
            ForceAnim();
        }
    }

    void ForceAnim()
    {
        anim.Stop();
        if (lerpTickAnim < 0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * -1, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }

        anim.Play();
        anim["armillary1"].normalizedTime = Mathf.Abs(lerpTickAnim);
    }

    public override void QuitFocus()
    {
        // Snap zones, for example: -0.9 gives palette 7, link 0 and the zenith loop; 0.85 gives
        // palette 6, link 1 and the ruin loop; 0.05 gives palette 5, link 2 and loopClip. A value
        // of 0.5 turns all links off and leaves the palette blended.
        if (lerpTickAnim <= -0.82f)
        {
            lerpTickAnim = -1;
            R.get.paletteManager.LerpPalette(-1);
            R.get.paletteManager.SetPalette(7);
            ForceAnim();

            listLinks[0].Activate();
            listLinks[1].Deactivate();
            listLinks[2].Deactivate();

            changePaletteClip.Play();
            currentLoop.Stop();
            currentLoop = loopZenith;
            currentLoop.Play();
        }
        else if (lerpTickAnim >= 0.82f)
        {
            lerpTickAnim = 1;
            R.get.paletteManager.LerpPalette(1);
            R.get.paletteManager.SetPalette(6);
            ForceAnim();

            listLinks[0].Deactivate();
            listLinks[1].Activate();
            listLinks[2].Deactivate();

            changePaletteClip.Play();
            currentLoop.Stop();
            currentLoop = loopRuin;
            currentLoop.Play();
        }
        else if (lerpTickAnim >= -0.11f && lerpTickAnim <= 0.11f)
        {
            lerpTickAnim = 0;
            R.get.paletteManager.LerpPalette(0);
            R.get.paletteManager.SetPalette(5);
            ForceAnim();

            listLinks[0].Deactivate();
            listLinks[1].Deactivate();
            listLinks[2].Activate();

            changePaletteClip.Play();
            currentLoop.Stop();
            currentLoop = loopClip;
            currentLoop.Play();
        }
        else
        {
            listLinks[0].Deactivate();
            listLinks[1].Deactivate();
            listLinks[2].Deactivate();
        }
        // Runs only after the snap, so the base class sees the final links and loop.
        base.QuitFocus();
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!onFocus)
        {
            // Clicks are ignored during the shortcut intro.
            if (!onForceAnimShortcut)
            {
                SetFocus(1.4f);
                // Freezes both clips so that only normalizedTime chooses the frame.
                anim["armillary1"].speed = 0;
                anim["armillary2"].speed = 0;
            }
        }
    }

    public override void InitFromShortcut()
    {
        // Starts at 0.55 and tweens to 0 over 0.7 s; FixedUpdate calls ForceAnim each step so the
        // motion shows.
        lerpTickAnim = 0.55f;
        ForceAnim();
        onForceAnimShortcut = true;
        DOTween.To(() => lerpTickAnim, x => lerpTickAnim = x, 0, 0.7f).SetEase(Ease.InOutSine).OnComplete(EndForceAnimShortcut);

        currentLoop = loopClip;
    }

    /// <summary>
    /// Snaps to exactly 0 and poses the clip there once more.
    /// </summary>
    void EndForceAnimShortcut() {
        onForceAnimShortcut = false;
        lerpTickAnim = 0;
        ForceAnim();
    }
}
