/*
 * An alarm clock whose digits blink every 0.25 s after OnStart, with its first link deactivated.
 * The first click stops the blinking, shows the digits, activates that link, calls SetDayAndReset
 * and replaces currentLoop with a looping day clip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Alarmclock : ObjectBase
{
    AudioSource interactionClip;
    AudioSource loopDay;

    MeshRenderer digits;
    /// <summary>
    /// Makes the click effect happen once per OnStart.
    /// </summary>
    bool hasBeenClicked;

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        digits = transform.Find("digits").GetComponent<MeshRenderer>();
        interactionClip = R.get.sound.Get(name, 3);
        
        loopDay = R.get.sound.Get(name, 4);        
        loopDay.loop = true;
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!hasBeenClicked)
        {
            hasBeenClicked = true;
            // The string form matches StartCoroutine("blink"); Unity stops a coroutine by name
            // only if it was started by name.
            StopCoroutine("blink");
            // Forced on, since the blinking may have stopped while the digits were hidden.
            digits.enabled = true;
            listLinks[0].Activate();
            R.get.eventManager.SetDayAndReset();
            currentLoop.Stop();
            currentLoop = loopDay;
            currentLoop.Play();
            interactionClip.Play();
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        hasBeenClicked = false;
        listLinks[0].Deactivate();
        StartCoroutine("blink");
    }

    public override void OnRemove()
    {
        base.OnRemove();
        StopCoroutine("blink");
    }

    IEnumerator blink()
    {
        while (true)
        {
            digits.enabled = !digits.enabled;
            yield return new WaitForSeconds(0.25f);
        }
    }
}
