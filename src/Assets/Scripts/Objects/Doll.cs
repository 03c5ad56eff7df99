/*
 * A set of four nested dolls, opened and closed one layer per click through a state number. States
 * 0–3 open dolls 1 to 4 by sliding each top and bottom apart. State 4 is reached only while the
 * key is held and starts the key animation, which ends in state 5. States 5–8 close the dolls from
 * the inside out and return to 0. Link 1 is off while any doll is open. Reset, called by OnStart
 * and OnRemove, snaps every part home.
 */
using UnityEngine;
using DG.Tweening;

public class Doll : ObjectBase
{
    /// <summary>
    /// 0 means all closed, 1–4 count the dolls opened (4 only with the key), 99 means the key
    /// animation is running, and 5–8 are closing steps. Example: with the key, clicks go
    /// 0→1→2→3→4→99, EndAnimKey sets 5, and four more clicks return to 0.
    /// </summary>
    int state;
    Transform doll1Top, doll1Bottom;
    Transform doll2Top, doll2Bottom;
    Transform doll3Top, doll3Bottom;
    Transform doll4Top, doll4Bottom;

    Transform key;
    AudioSource interactionClip1, interactionClip2, interactionClip3, interactionClip4, interactionClip5;
    /// <summary>
    /// True from Init and cleared once the key has flown out, so later openings skip state 4. Reset
    /// leaves it unchanged.
    /// </summary>
    bool hasKey;

    public Doll() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        doll1Top = transform.Find("doll_1_top");
        doll1Bottom = transform.Find("doll_1_bottom");
        doll2Top = transform.Find("doll_2_top");
        doll2Bottom = transform.Find("doll_2_bottom");
        doll3Top = transform.Find("doll_3_top");
        doll3Bottom = transform.Find("doll_3_bottom");
        doll4Top = transform.Find("doll_4_top");
        doll4Bottom = transform.Find("doll_4_bottom");
        key = transform.Find("doll_key");
        state = 0;
        interactionClip1 = R.get.sound.Get(name, 3);
        interactionClip2 = R.get.sound.Get(name, 4);
        interactionClip3 = R.get.sound.Get(name, 5);
        interactionClip4 = R.get.sound.Get(name, 6);
        interactionClip5 = R.get.sound.Get(name, 7);
        hasKey = true;
    }

    protected override void OnClick()
    {
        base.OnClick();
        switch (state)
        {
            case 0:
                doll1Top.DOLocalMoveY(-2.2f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll1Bottom.DOLocalMoveY(1.6f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 1;
                interactionClip1.Play();
                // Link 1 stays off from the first opening until state 8 or Reset turns it back on.
                listLinks[1].Deactivate();
                break;
            case 1:
                doll2Top.DOLocalMoveY(-1.8f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll2Bottom.DOLocalMoveY(1.3f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 2;
                interactionClip2.Play();
                break;
            case 2:
                doll3Top.DOLocalMoveY(-1.4f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll3Bottom.DOLocalMoveY(1f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 3;
                interactionClip3.Play();
                break;
            case 3:
                doll4Top.DOLocalMoveY(-1f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll4Bottom.DOLocalMoveY(0.7f, 0.27f).SetEase(Ease.OutSine).SetId("tweenDoll");
                // Without the key, opening the last doll leads straight into the closing steps.
                if (hasKey)
                    state = 4;
                else
                    state = 5;
                interactionClip4.Play();
                break;
            case 4:
                // 99 matches no case, so clicks do nothing until EndAnimKey sets state 5.
                state = 99;
                AnimKey1();
                interactionClip5.Play();
                // Moves the Box secret from 0 to 1 only, writing the dictionary directly.
                if(R.get.saveManager.listSecrets["Box"] == 0)
                {
                    R.get.saveManager.listSecrets["Box"] = 1;
                }
                break;
            case 5:
                doll4Top.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll4Bottom.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 6;
                interactionClip4.Play();
                break;
            case 6:
                doll3Top.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll3Bottom.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 7;
                interactionClip3.Play();
                break;
            case 7:
                doll2Top.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll2Bottom.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 8;
                interactionClip2.Play();
                break;
            case 8:
                doll1Top.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                doll1Bottom.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutSine).SetId("tweenDoll");
                state = 0;
                interactionClip1.Play();
                listLinks[1].Activate();
                break;                       
        }
    }

    void AnimKey1()
    {
        // Switching and rotation stay frozen until EndAnimKey allows them again.
        R.get.objHolder.FreezeSwitch();
        R.get.objHolder.FreezeRotation();
        // The key motion starts from OnComplete, so it begins only once the doll has reached its
        // turned pose.
        transform.DORotate(new Vector3(-7, -91, -176), 0.45f).SetEase(Ease.OutSine).OnComplete(AnimKey2);
    }

    void AnimKey2()
    {
        key.DOLocalRotate(new Vector3(-24, 147f, 39f), 0.7f).SetEase(Ease.OutSine);
        key.DOLocalMove(new Vector3(5.64f, -1.8f, 0.27f), 1f).SetEase(Ease.OutQuart);
        // The upward move starts at 0.95 s, just before the first move's 1 s ends, and its
        // completion ends the sequence at about 1.4 s.
        key.DOLocalMove(new Vector3(5.64f, 10f, 0.27f), 0.45f).SetEase(Ease.InQuart).SetDelay(0.95f).OnComplete(EndAnimKey);
        key.DOScale(6f, 0.7f).SetEase(Ease.OutQuart).SetDelay(0.1f);
        key.DOScale(7.5f, 0.3f).SetDelay(0.95f).SetEase(Ease.InSine);
    }

    void EndAnimKey()
    {
        R.get.objHolder.AllowSwitch();
        R.get.objHolder.AllowRotation();
        // Hides the key instead of destroying it, and sets state 5 so the next click starts
        // closing.
        key.gameObject.SetActive(false);
        hasKey = false;
        state = 5;
    }

    /// <summary>
    /// Does not call the base method. Instead it looks up the pooled Lamp and Bulb by name and
    /// lights their secret lamp and bulb.
    /// </summary>
    public override void InitFromShortcut()
    {
        (R.get.pool.listObjects[R.get.getID["Lamp"]] as Lamp).LitSecretLamp();
        (R.get.pool.listObjects[R.get.getID["Bulb"]] as Bulb).LitSecretBulb();
    }

    /// <summary>
    /// Moves every half straight to the local origin without tweens, returns to state 0 and turns
    /// link 1 back on.
    /// </summary>
    void Reset()
    {
        doll1Top.localPosition = Vector3.zero;
        doll1Bottom.localPosition = Vector3.zero;
        doll2Top.localPosition = Vector3.zero;
        doll2Bottom.localPosition = Vector3.zero;
        doll3Top.localPosition = Vector3.zero;
        doll3Bottom.localPosition = Vector3.zero;
        doll4Top.localPosition = Vector3.zero;
        doll4Bottom.localPosition = Vector3.zero;
        state = 0;
        listLinks[1].Activate();
    }

    public override void OnStart()
    {
        base.OnStart();
        Reset();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        Reset();
    }
}
