/*
 * A dumpster that plays an animator trigger and a sound on every click. The first click after each
 * OnStart also activates link 0, which OnStart deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class Dumpster : ObjectBase
{
    bool isCat;
    AudioSource interactionClip;

    public Dumpster() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        interactionClip = R.get.sound.Get(name, 3);
    }

    public override void OnStart()
    {
        base.OnStart();
        isCat = false;
        listLinks[0].Deactivate();
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!isCat)
        {
            isCat = true;
            listLinks[0].Activate();
        }
        transform.GetComponent<Animator>().SetTrigger("poot");
        interactionClip.Play();
    }
}
