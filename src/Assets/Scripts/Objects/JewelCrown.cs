/*
 * Passes a press on its collider to the Crown given to Init.
 */
using UnityEngine;

public class JewelCrown : MonoBehaviour
{
    Crown crown;

    public void Init(Crown _crown)
    {
        crown = _crown;
    }

    void OnMouseDown()
    {
        crown.GetJewel();
    }
}
