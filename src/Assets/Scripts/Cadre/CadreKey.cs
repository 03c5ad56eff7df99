/*
 * Drives one clickable frame that flips over to show its back and, once complete, hands out a key
 * that animates away and is recorded in the save. State lives in four flags. okTurn blocks clicks
 * while a flip runs and is set again by the tween callbacks EndTurn and EndTurnBack, or by
 * GiveKey. isTurned picks between flipping and acting on the back. isComplete and hasKey decide
 * whether that back click gives the key or flips the frame back. Init must run before anything
 * else, because every animation uses the transforms it looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CadreKey : MonoBehaviour
{

    /// <summary>
    /// Set by Init or SetComplete; once turned, a click with this true gives the key instead of
    /// flipping back.
    /// </summary>
    public bool isComplete;
    [HideInInspector]
    public bool hasKey = true, okTurn = true;

    /// <summary>
    /// Becomes true only when the forward flip's final scale tween completes, not when it starts.
    /// </summary>
    bool isTurned;



    Transform key;
    MeshRenderer keyMesh;
    bool inTuto;


    Transform lockArm1, lockArm2;
    /// <summary>
    /// Finds children by fixed paths under Frame. A stateKey of 1 or more marks the key as already
    /// taken: Init(2) gives hasKey false and isComplete true, so OnMouseUp skips its whole body.
    /// </summary>
    public void Init(int stateKey)
    {
        key = transform.Find("Frame/Key");
        keyMesh = key.GetComponent<MeshRenderer>();
        lockArm1 = transform.Find("Frame/framelock/framelock_arm (1)");
        lockArm2 = transform.Find("Frame/framelock/framelock_arm");
        if (stateKey >= 1)
        {
            hasKey = false;
            isComplete = true;
        }
    }

    void OnMouseUp()
    {

        // Clicks are ignored while a frame is being dragged and until the tutorial counter reaches
        // 2.
        if (R.get.uiManager.cadreManager._dragging)
        {
            return;
        }

        if (R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        if (hasKey && okTurn)
        {

            if (!isTurned)
            {

                R.get.sound.flipFrame.Play();

                StopPulse();

                if (R.get.saveManager.seenTuto < 3)
                {
                    R.get.uiManager.cadreManager.StopAllTutoCadres();
                }

                // Cleared again by EndTurn, which runs when the second scale tween ends, 0.6 + 0.5
                // = 1.1 s after the click.
                okTurn = false;

                // The background moves to z 280 almost at once and returns to 25 after 1.1 s,
                // around the frame's trip out to z -300.
                R.get.uiManager.cadreManager.background.transform.DOLocalMoveZ(280, 0.01f);


                transform.DOLocalMoveZ(-300, 0.7f).SetEase(Ease.OutCubic);
                transform.DOLocalRotate(new Vector3(-17, 168, 7), 1f).SetEase(Ease.InOutCubic);

                if (R.get.mobile)
                {
                    transform.DOScale(0.44f, 0.6f).SetDelay(0.1f).SetEase(Ease.OutQuad);
                    transform.DOScale(0.40f, 0.5f).SetDelay(0.6f).SetEase(Ease.InQuad).OnComplete(EndTurn);
                }
                else
                {
                    transform.DOScale(0.4f, 0.6f).SetDelay(0.1f).SetEase(Ease.OutQuad);
                    transform.DOScale(0.34f, 0.5f).SetDelay(0.6f).SetEase(Ease.InQuad).OnComplete(EndTurn);
                }



                R.get.uiManager.cadreManager.background.transform.DOLocalMoveZ(25, 0.01f).SetDelay(1.1f);
                // Starts at 1 s and leaves the flipped frame resting at z -200 rather than 0.
                transform.DOLocalMoveZ(-200, 0.4f).SetDelay(1f).SetEase(Ease.OutQuart);




                // The lock opens during the flip only when the frame is complete and still holds
                // its key, so the next click can release it.
                if (isComplete && hasKey)
                {
                    openLock();

                }

            }
            else
            {

                if (isComplete)
                {

                    // The achievement id is built from this GameObject's name.
                    R.get.UpdateAchievement("Zone" + name);

                    StartCoroutine("GiveKey");

                }
                else
                {
                    TurnBackFromClick();
                }

            }
        }


    }


    public void FreezeTurn()
    {
        okTurn = false;
    }

    public void AllowTurn()
    {
        okTurn = true;
    }

    IEnumerator GiveKey()
    {

        R.get.sound.getKeyFrame.Play();



        // Both flags drop before any animation. Further clicks are ignored, and with hasKey false
        // they stay ignored after AllowTurn.
        okTurn = false;
        hasKey = false;


        //order animation
        key.parent = null;

        // The key is recorded only when the save still holds 0 for this frame's name, so repeat
        // calls don't record it twice.
        if (R.get.saveManager.listKeyChest[name] == 0)
        {
            R.get.saveManager.GetKey(name);
        }

        if (!R.get.saveManager.CheckIfAnyKeyAvailable())
        {
            R.get.uiManager.HideDotCadre();
        }

        // The key is detached from the frame before this, so these tweens work in world space. Y
        // rises to 3 over 0.7 s, then falls to 0.14 by 1.3 s, matching the wait below.
        key.DORotate(new Vector3(32.2f, 20.9f, 69.4f), 1.2f).SetEase(Ease.InCubic);
        key.DOMoveX(0.14f, 0.4f).SetEase(Ease.InOutQuad);
        key.DOMoveZ(-15.5f, 0.1f).SetEase(Ease.OutQuart);
        key.DOMoveY(3f, 0.7f).SetEase(Ease.InOutCubic);
        key.DOMoveY(0.14f, 0.6f).SetEase(Ease.InOutCubic).SetDelay(0.7f);
        key.DOScale(0.46f, 0.5f).SetDelay(0.45f).SetEase(Ease.InOutCubic);

        yield return new WaitForSeconds(1.3f);

        // The key drops out of view to y -12. Its mesh is hidden 1 s later, at 2.3 s in total.
        key.DOMoveY(-12f, 0.6f).SetEase(Ease.InQuart);
        key.DOScale(0.8f, 0.5f).SetEase(Ease.InSine);

        yield return new WaitForSeconds(0.5f);

        AllowTurn();

        yield return new WaitForSeconds(0.5f);

        keyMesh.enabled = false;

    }


    void openLock()
    {
        // Each arm turns -90° about local z, added to its current angle, after 1.2 s. EndTurnBack
        // restores the closed angles.
        lockArm1.DOLocalRotate(Vector3.forward * -90, 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.2f).SetEase(Ease.OutBounce);
        lockArm2.DOLocalRotate(Vector3.forward * -90, 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.2f).SetEase(Ease.OutBounce);


        DOVirtual.DelayedCall(1.2f, playOpenlockSound);





    }

    void playOpenlockSound()
    {
        R.get.sound.unlockFrame.Play();
    }




    /// <summary>
    /// Snaps slightly above the resting scale (0.40 mobile, 0.34 otherwise), then eases down to it
    /// after 0.35 s.
    /// </summary>
    public void Show()
    {
        if (R.get.mobile)
        {
            transform.localScale = new Vector3(0.43f, 0.43f, 0.43f);
            transform.DOScale(0.40f, 0.3f).SetDelay(0.35f).SetEase(Ease.InCubic);
        }
        else
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            transform.DOScale(0.34f, 0.3f).SetDelay(0.35f).SetEase(Ease.InCubic);
        }

    }

    void EndTurn()
    {
        isTurned = true;
        AllowTurn();


    }


    void EndTurnBack()
    {

        isTurned = false;
        if (hasKey)
        {
            // The arms are reset only while the key is still present, undoing openLock's added
            // rotation so the lock can open again.
            lockArm1.localEulerAngles = new Vector3(90, 180, 0);
            lockArm2.localEulerAngles = new Vector3(-90, 0, 0);
        }
        AllowTurn();


    }


    void TurnBackFromClick()
    {

        TurnBack();
        R.get.sound.Get("Can", 4).Play();
    }

    /// <summary>
    /// Unrotates to zero. EndTurnBack fires when the second scale tween ends, at 0.35 + 0.35 = 0.7
    /// s, and the frame returns to z 0 by 0.8 s.
    /// </summary>
    void TurnBack()
    {
        okTurn = false;




        R.get.uiManager.cadreManager.background.transform.DOLocalMoveZ(280, 0.01f);
        R.get.uiManager.cadreManager.background.transform.DOLocalMoveZ(25, 0.01f).SetDelay(1.1f);

        transform.DOLocalMoveZ(-300, 0.1f).SetEase(Ease.OutQuart);
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.6f).SetEase(Ease.InOutCubic).SetDelay(0.1f);

        if (R.get.mobile)
        {
            transform.DOScale(0.44f, 0.35f).SetDelay(0.1f).SetEase(Ease.OutQuad);
            transform.DOScale(0.40f, 0.35f).SetDelay(0.35f).SetEase(Ease.InQuad).OnComplete(EndTurnBack);
        }
        else
        {
            transform.DOScale(0.4f, 0.35f).SetDelay(0.1f).SetEase(Ease.OutQuad);
            transform.DOScale(0.34f, 0.35f).SetDelay(0.35f).SetEase(Ease.InQuad).OnComplete(EndTurnBack);
        }



        transform.DOLocalMoveZ(0f, 0.4f).SetDelay(0.4f).SetEase(Ease.OutSine);


    }




    /// <summary>
    /// Has no effect once the key is taken; otherwise it arms the key reward and starts pulsing.
    /// </summary>
    public void SetComplete()
    {
        if (!hasKey)
        {
            return;
        }

        isComplete = true;

        Pulse();



    }


    /// <summary>
    /// Loops forever between the resting scale and a larger one. The per-name id lets StopPulse and
    /// Reset kill only this frame's pulse.
    /// </summary>
    void Pulse()
    {
        if (R.get.mobile)
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            transform.DOScale(0.43f, 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("CadrePulse" + name);
        }
        else
        {
            transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
            transform.DOScale(0.38f, 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("CadrePulse" + name);
        }



    }

    void StopPulse()
    {
        // Kills the loop before easing back, so the two scale tweens don't compete.
        DOTween.Kill("CadrePulse" + name);

        if (R.get.mobile)
        {
            transform.DOScale(0.4f, 0.15f).SetEase(Ease.OutSine);
        }
        else
        {
            transform.DOScale(0.34f, 0.15f).SetEase(Ease.OutSine);
        }




    }

    /// <summary>
    /// Stops the pulse and the tutorial hint loop and flips the frame back, whatever state it was
    /// in.
    /// </summary>
    public void Reset()
    {
        DOTween.Kill("CadrePulse" + name);
        TurnBack();
        inTuto = false;
        R.get.tutoHelpers.reset();
        StopCoroutine("TapIconCadre");
    }

    IEnumerator TapIconCadre()
    {
        inTuto = true;
        yield return new WaitForSeconds(0.15f);
        // Replays the tap hint every 4 s until StopAnimTuto or Reset clears inTuto and stops the
        // coroutine by name.
        while (inTuto)
        {
            R.get.tutoHelpers.tapAnimUpMidBig();
            yield return new WaitForSeconds(4f);
        }
    }

    public void StopAnimTuto()
    {

        StopCoroutine("TapIconCadre");
        inTuto = false;
    }


}
