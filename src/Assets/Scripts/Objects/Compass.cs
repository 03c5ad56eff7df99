/*
 * A compass that opens when first clicked and then turns its needle on each later click. The first
 * click while unfocused focuses the object, plays a sound and swings the lid open after a
 * half-second delay. Each click while focused turns the needle by one eighth of a turn and passes
 * the new direction index to the event manager. Quitting focus plays a sound and closes the lid.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Compass : ObjectBase
{
    Transform lid;
    Transform needle;
    /// <summary>
    /// Needle direction index from 0 to 7, one step per 45° of needle turn; Init sets it to 0.
    /// </summary>
    int compassDirection;
    AudioSource interactionClip1, interactionClip2, interactionClip3;

    public Compass() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        lid = transform.Find("compass_lid");
        needle = transform.Find("compass_needle");
        listFocusAngles = new List<Vector3>();
        listFocusAngles.Add(new Vector3(46f, 0, 90f));
        compassDirection = 0;
        interactionClip1 = R.get.sound.Get(name, 3);
        interactionClip2 = R.get.sound.Get(name, 4);
        interactionClip3 = R.get.sound.Get(name, 5);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!onFocus)
        {
            SetFocus(2.6f);
            interactionClip1.Play();
            lid.DOLocalRotate(new Vector3(0, -150, 0), 0.55f).SetEase(Ease.OutQuart).SetDelay(0.5f);
        }
        else
        {
            // Completes any needle tween still running, so the next turn is computed from the
            // finished angle and not from a mid-turn one.
            DOTween.Kill("CompassNeedleTween", true);
            compassDirection += 1;
            // Wraps 8 back to 0, so eight clicks make a full turn.
            compassDirection %= 8;
            R.get.eventManager.ChangeCompassPosition(compassDirection);
            needle.DOLocalRotate(
                new Vector3(0, 0, needle.localRotation.eulerAngles.z - 45f), 0.15f)
                .SetEase(Ease.InSine).SetId("CompassNeedleTween");
            interactionClip2.Play();
        }
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void QuitFocus()
    {
        base.QuitFocus();
        interactionClip3.Play();
        lid.DOLocalRotate(Vector3.zero, 0.25f).SetEase(Ease.OutQuart);
    }
}
