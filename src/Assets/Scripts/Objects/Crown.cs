/*
 * A crown that plays an animator trigger and a sound when clicked. Clicks work only after OnStart
 * has run and not during the 1.2-second window after the previous trigger. Its child skull jewel
 * receives this object in Init and calls GetJewel, which runs the jewel sequence only the first
 * time. That sequence freezes the holder's rotation, switching and menu, tilts the crown, then
 * spins the jewel and throws it away. It then sets the event manager's jewel flag, destroys the
 * jewel and releases the holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Crown : ObjectBase
{
    AudioSource interactionClip;
    Animator animator;
    /// <summary>
    /// Seconds that waitForEndAnim keeps playingAnim true after each triggered click.
    /// </summary>
    float lengthAnim;
    bool playingAnim;
    JewelCrown skullJewel;
    /// <summary>
    /// Latch that lets GetJewel start the sequence on the first call only.
    /// </summary>
    bool okJewel;
    /// <summary>
    /// False until OnStart. The jewel sequence sets it to false and does not set it back, so clicks
    /// stay off until the next OnStart.
    /// </summary>
    bool okClickAnim;

    public Crown() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        interactionClip = R.get.sound.Get(name, 3);
        animator = GetComponentInChildren<Animator>();
        lengthAnim = 1.2f;
        playingAnim = false;
        skullJewel = transform.Find("crown").Find("skull_jewel").GetComponent<JewelCrown>();
        skullJewel.Init(this);
        okClickAnim = false;
    }

    public override void OnStart()
    {
        base.OnStart();
        R.get.eventManager.StartKalei(0);
        okClickAnim = true;
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!playingAnim && okClickAnim)
        {
            interactionClip.Play();
            animator.SetTrigger("poot");
            // The coroutine sets playingAnim at once, so clicks during the next 1.2 s are ignored.
            StartCoroutine("waitForEndAnim");
        }
    }

    public void GetJewel()
    {
        if (!okJewel)
        {
            okJewel = true;
            StartCoroutine("AnimGetJewel");
        }
    }

    IEnumerator AnimGetJewel()
    {
        R.get.objHolder.FreezeRotation();
        R.get.objHolder.FreezeSwitch();
        R.get.objHolder.FreezeGoMenu();
        okClickAnim = false;
        transform.DORotate(new Vector3(-87f, -152, -120f), 0.4f).SetEase(Ease.OutQuad);
        // Waits past the 0.4 s crown turn before tipping the jewel.
        yield return new WaitForSeconds(0.52f);
        skullJewel.transform.GetChild(0).DOLocalRotate(new Vector3(25f, 0, 0), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);
        // Delayed 0.32 s so it follows the first 25° nudge, leaving the jewel's child at a net
        // -45° about local X.
        skullJewel.transform.GetChild(0).DOLocalRotate(new Vector3(-70f, 0, 0), 0.62f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutCubic).SetDelay(0.32f);
        yield return new WaitForSeconds(0.99f);
        R.get.sound.Get("Skull", 5).Play();
        skullJewel.transform.GetChild(0).DOLocalRotate(new Vector3(500f, 0, 0), 2f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad);
        skullJewel.transform.DOMoveZ(-2f, 0.5f).SetEase(Ease.OutQuad);
        // X moves in two steps: toward 2 during the first second, then toward -0.8 after a 1 s
        // delay, while Y falls over 2 s.
        skullJewel.transform.DOMoveX(2f, 1f).SetEase(Ease.InOutQuad);
        skullJewel.transform.DOMoveX(-0.8f, 1f).SetEase(Ease.InQuad).SetDelay(1f);
        skullJewel.transform.DOMoveY(-8.1f, 2f).SetEase(Ease.InCubic);
        skullJewel.transform.DOScale(5f, 1.1f).SetEase(Ease.InQuart).SetDelay(0.8f);
        skullJewel.transform.DOLocalRotate(new Vector3(0, 90, 0), 1.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuad).SetDelay(0.9f);
        R.get.eventManager.hasJewelCrown = true;
        yield return new WaitForSeconds(2f);
        // Runs after the 2 s wait, which matches the longest move tweens; the holder is released
        // only after the jewel is gone.
        skullJewel.transform.parent = null;
        Destroy(skullJewel.gameObject);
        R.get.objHolder.AllowRotation();
        R.get.objHolder.AllowSwitch();
        R.get.objHolder.AllowGoMenu();
    }

    IEnumerator waitForEndAnim()
    {
        playingAnim = true;
        yield return new WaitForSeconds(lengthAnim);
        playingAnim = false;
    }
}
