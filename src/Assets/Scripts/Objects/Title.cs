using UnityEngine;
using DG.Tweening;

//the title: tapped to start, turned into the Chest
public class Title : ObjectBase
{
    public void PlayLoop()
    {
        currentLoop.Play();
    }

    /// <summary>
    /// A 0.3 s swing to -30 degrees on Y, then a 0.3 s return. The return is delayed so it starts
    /// after the swing, and its end unlocks the controls.
    /// </summary>
    public void StartAnim()
    {
        transform.DORotate(new Vector3(0f, -30f, 0f), 0.3f).SetEase(Ease.OutSine);
        transform.DORotate(Vector3.zero, 0.3f).SetEase(Ease.InOutSine).SetDelay(0.3f).OnComplete(EndStartAnim);
    }

    void EndStartAnim()
    {
        // Vertical rotation stays locked from GoHomeFromLoading until here.
        R.get.objHolder.verticalRotationLocked = false;
        R.get.objHolder.AllowRotation();
        R.get.objHolder.AllowSwitch();

        //first time: the way to the Chest as a hint
        if (R.get.saveManager.seenTuto < 1)
        {
            // Hide runs before ShowAsHint so the hint starts from a hidden link.
            listLinks[0].Hide();
            listLinks[0].ShowAsHint();
        }
    }

    //into the game: the menu, or the tutorial's first step (the map button pulsing)
    public override void OnRemove()
    {
        base.OnRemove();
        R.get.paletteManager.SetPalette(1);
        // The full menu only from tutorial stage 2; below that, the tutorial menu is shown and
        // moved to stage 1.
        if (R.get.saveManager.seenTuto >= 2)
        {
            R.get.uiManager.ShowMenu();
        }
        else
        {
            R.get.uiManager.TutoShowMenu();
            R.get.saveManager.TutoProgress(1);
        }
    }
}
