/*
 * Adds a method that sets its mesh material's emission colour to white.
 */
using UnityEngine;

public class Lamp : ObjectBase
{
    public void LitSecretLamp()
    {
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
    }
}
