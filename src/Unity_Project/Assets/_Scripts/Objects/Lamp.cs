using UnityEngine;

public class Lamp : ObjectBase
{
    [HideInInspector]
    public bool isLit;

    public void LitSecretLamp()
    {
        isLit = true;
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
    }
}
