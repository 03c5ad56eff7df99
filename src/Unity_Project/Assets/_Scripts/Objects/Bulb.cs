using UnityEngine;

public class Bulb : ObjectBase
{
    [HideInInspector]
    public bool isLit;

    public void LitSecretBulb()
    {
        isLit = true;
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
    }
}
