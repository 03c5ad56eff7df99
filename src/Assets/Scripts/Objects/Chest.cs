/*
 * The home object. A tap opens the lid, freezes rotation and goes to the ending once no chest key
 * is zero. On start after the tutorial, the update button shows until a Spooky object has been
 * seen. The shortcut jumps to the first Spooky object.
 */
using UnityEngine;
using DG.Tweening;

//home: the Spooky update's shortcut, and the end once every key is taken
public class Chest : ObjectBase
{
    Transform lid;
    bool isOpen;

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        lid = transform.Find("chest_lid");
    }

    public override void OnStart()
    {
        base.OnStart();
        // listZones["Spooky"].x counts the Spooky objects already seen, so the button stops
        // showing after the first visit.
        if (R.get.saveManager.seenTuto >= 2 && R.get.saveManager.listZones["Spooky"].x == 0)
            R.get.uiManager.ShowButtonUpdate();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        R.get.uiManager.HideButtonUpdate();
        R.get.uiManager.SetMenuActive();
    }

    protected override void OnClick()
    {
        base.OnClick();
        // ContainsValue(0) is false only once every zone's key is 1. isOpen keeps a second tap
        // from running the animation again.
        if (!isOpen && !R.get.saveManager.listKeyChest.ContainsValue(0))
        {
            isOpen = true;
            R.get.objHolder.FreezeRotation();
            lid.DOLocalRotate(new Vector3(-110f, 0f, 0f), 0.8f).SetEase(Ease.OutQuad).OnComplete(R.get.GoTitleFromEnding);
        }
    }

    public void ShortcutUpdate()
    {
        // Find returns the first record tagged Spooky; if there is none it returns null and
        // reading .id throws.
        R.get.objHolder.ChangeObject(DataReader.dataList.Find(o => o.tags == "Spooky").id, Vector3.zero);
        R.get.objHolder.currentObject.InitFromShortcut();
    }

    public void Reset()
    {
        isOpen = false;
        // Undoes the opening so the Chest can be opened again.
        lid.localRotation = Quaternion.identity;
    }
}
