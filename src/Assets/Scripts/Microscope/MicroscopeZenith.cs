/*
 * An object whose tap zooms it to scale 1.4 at a single focus angle of zero. While it is focused,
 * a child VirusWatchManager is enabled and activated; it is deactivated when focus ends or the
 * object is removed. The poke methods play clips 3 to 5 of the object's sound bank.
 */
using System.Collections.Generic;
using UnityEngine;

public class MicroscopeZenith : ObjectBase
{
    VirusWatchManager virusWatch;

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        virusWatch = GetComponentInChildren<VirusWatchManager>();
        listFocusAngles = new List<Vector3>();
        // With only one angle in the list, SetFocus always rotates the object back to zero.
        listFocusAngles.Add(Vector3.zero);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (!onFocus)
        {
            SetFocus(1.4f);
        }
    }

    public override void SetFocus(float scaleFocus)
    {
        base.SetFocus(scaleFocus);
        virusWatch.enabled = true;
        virusWatch.activate();
    }

    public override void QuitFocus()
    {
        base.QuitFocus();
        virusWatch.disactivate();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        virusWatch.disactivate();
    }

    public void pokeSound1()
    {
        R.get.sound.Get(name, 3).Play();
    }

    public void pokeSound2()
    {
        R.get.sound.Get(name, 4).Play();
    }

    public void pokeSound3()
    {
        R.get.sound.Get(name, 5).Play();
    }
}
