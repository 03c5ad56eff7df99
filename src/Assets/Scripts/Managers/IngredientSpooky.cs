using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class IngredientSpooky : MonoBehaviour
{
    [HideInInspector]
    public bool onMenu;

    //a tap collects the ingredient into the menu bar (3 at most: a fourth pushes the oldest out)
    void OnMouseUp()
    {
        List<IngredientSpooky> listIng = R.get.eventManager.listIng;
        // Tapping an ingredient already held does nothing.
        if (listIng.Contains(this))
        {
            return;
        }
        listIng.Add(this);
        // On a fourth ingredient, the oldest leaves the UI and then the list, so the list holds at
        // most 3 afterwards.
        if (listIng.Count > 3)
        {
            R.get.uiManager.RemoveLeftIng(listIng[0]);
            listIng.RemoveAt(0);
            R.get.uiManager.ReorderIng();
        }
        else
        {
            R.get.uiManager.MakeRoomForNewIng();
        }
        R.get.uiManager.ShowIngMenu();
        R.get.uiManager.NewIng(this);
        // onMenu becomes true only when the move completes.
        transform.DOLocalMove(R.get.uiManager.GetPosNewIng(), 0.4f).SetEase(Ease.OutQuad).OnComplete(() => onMenu = true);
    }
}
