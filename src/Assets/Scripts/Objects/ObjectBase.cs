/*
 * Base behaviour for each pooled object. Init copies id, zone and name from the data, takes loop
 * clip 1 from the sound bank under that name, and creates one LinkSwitch per link. The holder
 * calls OnStart and OnRemove on a switch; they show or hide the links, and OnRemove also stops the
 * loop. GoMap and LeaveMap hide and show the links around the map. SetFocus freezes rotation and
 * tweens to the nearest focus angle and scale, and QuitFocus tweens back and allows rotation again
 * when done. A tap reaches OnClick only on the current object, off the map, and only if it is not
 * a drag.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

//base of every object: named after its data, its links, its loop, tap and focus
public class ObjectBase : MonoBehaviour
{
    [HideInInspector]
    public int id;
    [HideInInspector]
    public string tags;
    [HideInInspector]
    public List<LinkSwitch> listLinks;
    [HideInInspector]
    public bool onFocus;
    [HideInInspector]
    public bool onMap;
    [HideInInspector]
    public AudioSource currentLoop;

    protected AudioSource loopClip;
    protected List<Vector3> listFocusAngles;
    protected Vector3 saveAngleBeforeFocus;

    Vector3 posMouseDown;

    public virtual void Init(ObjectData _objectData)
    {
        id = _objectData.id;
        tags = _objectData.tags;
        // The object is renamed before the sound lookup, because Get finds the bank child by this
        // name.
        gameObject.name = _objectData.name;
        currentLoop = loopClip = R.get.sound.Get(name, 1);

        listLinks = new List<LinkSwitch>();
        for (int j = 0; j < _objectData.listLinks.Count; j++)
        {
            LinkData link = _objectData.listLinks[j];
            // getID turns each destination name into an id; j is passed as the link's index.
            listLinks.Add(Instantiate(R.get.prefabLinkSwitch, transform).Init(link.angle, R.get.getID[link.dest], link.angleDestination, j));
        }
    }

    public virtual void InitFromSave()
    {
    }

    public virtual void InitFromShortcut()
    {
    }

    public virtual void OnStart()
    {
        // currentLoop goes back to the object's own loop, which can be useful because other code
        // can reassign this public field in between.
        currentLoop = loopClip;
        ShowLinks(true);
    }

    public virtual void OnRemove()
    {
        currentLoop.Stop();
        ShowLinks(false);
    }

    public virtual void GoMap()
    {
        onMap = true;
        ShowLinks(false);
    }

    public virtual void LeaveMap()
    {
        onMap = false;
        ShowLinks(true);
    }

    void ShowLinks(bool show)
    {
        foreach (LinkSwitch link in listLinks)
        {
            if (show)
                link.Show();
            else
                link.Hide();
        }
    }

    public void ShowHideLinks()
    {
        foreach (LinkSwitch link in listLinks)
            link.ShowHide();
    }

    //while a menu is open
    public void MuteClipTemp()
    {
        currentLoop.Stop();
    }

    public void UnmuteClipTemp()
    {
        currentLoop.Play();
    }

    public virtual void SetFocus(float scaleFocus)
    {
        if (onFocus)
            return;

        R.get.sound.focusObject.Play();

        int index = 0;
        // Starts from index 0 and keeps the angle with the smallest rotation gap. For example,
        // with focus angles 0 and 180 about y and the object at 150, the gaps are 150 and 30, so
        // 180 is picked.
        for (int i = 1; i < listFocusAngles.Count; i++)
        {
            if (Quaternion.Angle(transform.rotation, Quaternion.Euler(listFocusAngles[i])) < Quaternion.Angle(transform.rotation, Quaternion.Euler(listFocusAngles[index])))
                index = i;
        }
        R.get.objHolder.FreezeRotation();

        // Saved before the tween starts, so QuitFocus can return to the angle the player left.
        saveAngleBeforeFocus = transform.rotation.eulerAngles;
        transform.DORotate(listFocusAngles[index], 0.4f).SetEase(Ease.OutQuad);
        transform.DOScale(scaleFocus, 0.4f).SetEase(Ease.OutQuad);
        onFocus = true;

        //tutorial: the map button stays, the quit button pulses
        if (R.get.saveManager.seenTuto < 2)
        {
            R.get.uiManager.TutoShowQuitFocus();
            R.get.uiManager.StartPulseFocus();
        }
        else
        {
            R.get.uiManager.ShowFocusMenu();
            R.get.uiManager.HideButtonMap();
        }
    }

    public virtual void QuitFocus()
    {
        onFocus = false;
        transform.DORotate(saveAngleBeforeFocus, 0.4f).SetEase(Ease.OutQuad).OnComplete(R.get.objHolder.AllowRotation);
        // Mathf.Sign keeps a mirrored object (negative x scale) mirrored when the scale returns to
        // unit size.
        transform.DOScale(new Vector3(Mathf.Sign(transform.localScale.x), 1f, 1f), 0.4f).SetEase(Ease.OutQuad);
    }

    protected virtual void OnClick()
    {
    }

    protected virtual void Update()
    {
    }

    void OnMouseDown()
    {
        posMouseDown = Input.mousePosition;
    }

    //a tap, not a drag
    void OnMouseUp()
    {
        // Less than 20 pixels between press and release counts as a tap; anything more is a drag.
        if (R.get.objHolder.currentObject == this && !onMap && Vector3.Distance(Input.mousePosition, posMouseDown) < 20f)
            OnClick();
    }
}
