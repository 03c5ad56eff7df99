/*
 * Adds a method that sets its mesh material's emission colour to white.
 */
using UnityEngine;

public class Bulb : ObjectBase
{
    public void LitSecretBulb()
    {
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
    }
}
