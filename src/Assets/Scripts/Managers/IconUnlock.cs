/*
 * Colours a child "Dot" image to mark a state: full opacity or a quarter, in either a zone's main
 * colour or the palette's current main colour. Init must find the Dot before any Show call.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconUnlock : MonoBehaviour
{
    [HideInInspector]
    public Image iconDot;

    public void Init()
    {
        iconDot = transform.Find("Dot").GetComponent<Image>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowFullZone(string zone)
    {
        iconDot.color = R.get.paletteManager.GetMainColorFromZone(zone).WithAlpha(1);
    }

    public void ShowEmptyZone(string zone)
    {
        iconDot.color = R.get.paletteManager.GetMainColorFromZone(zone).WithAlpha(0.25f);
    }

    public void ShowFull()
    {
        iconDot.color = R.get.paletteManager.mainColor.WithAlpha(1);
    }

    public void ShowEmpty()
    {
        iconDot.color = R.get.paletteManager.mainColor.WithAlpha(0.25f);
    }
}
