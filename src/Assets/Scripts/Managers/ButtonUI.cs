/*
 * Turns a tap on a mesh into a menu action on the UI manager. Init caches the collider that gates
 * each tap, and the game object's name picks which action runs.
 */
using UnityEngine;

public class ButtonUI : MonoBehaviour
{
    [HideInInspector]
    public Collider coll;

    public void Init()
    {
        coll = GetComponent<Collider>();
    }

    void OnMouseUp()
    {
        // Init must have run before the first tap, since coll is read here; while the collider is
        // disabled the button does nothing.
        if (!coll.enabled)
        {
            return;
        }
        // A name not listed here falls through the switch with no action.
        switch (name)
        {
            case "ButtonMapMesh": R.get.uiManager.ButtonShowMap(); break;
            case "ButtonSpookyMesh": R.get.uiManager.ButtonGoUpdate(); break;
            case "HomeMesh": R.get.uiManager.ClickHome(); break;
            case "CadreMesh": R.get.uiManager.ClickCadre(); break;
            case "SettingsMesh": R.get.uiManager.ClickSettings(); break;
            case "SecretsMesh": R.get.uiManager.ClickSecret(); break;
            case "CloseMapMesh": R.get.uiManager.ButtonQuitMap(); break;
            case "BackCadre": R.get.uiManager.ButtonQuitCadre(); break;
        }
    }
}
