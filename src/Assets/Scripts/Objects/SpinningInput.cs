/*
 * Spins itself about z from horizontal mouse movement while catchInput is set and the button is
 * held, and adds up the signed turn. Once the total reaches 1080 degrees either way, it calls the
 * crystal ball's OkSecret once.
 */
using UnityEngine;

public class SpinningInput : MonoBehaviour
{
    [HideInInspector] public bool catchInput;
    Crystalball crystalball;
    float progression;
    bool okSecret;

    public void Init(Crystalball ball)
    {
        crystalball = ball;
    }

    public void resetStartingProgression()
    {
        progression = 0f;
        okSecret = false;
    }

    public void Activate()
    {
        transform.localRotation = Quaternion.identity;
        resetStartingProgression();
    }

    // dragging the finger spins the inside elements (a pixel a degree); three full turns find the secret
    void Update()
    {
        if (!catchInput || !Input.GetMouseButton(0))
            return;
        float angle = Input.GetAxis("Mouse X") * 10f;
        // The turn is summed with its sign, so dragging back undoes progress before Abs is
        // applied.
        progression += angle;
        transform.Rotate(new Vector3(0f, 0f, angle));
        if (!okSecret && Mathf.Abs(progression) >= 1080f)
        {
            // okSecret keeps OkSecret to a single call until Activate or resetStartingProgression
            // clears it.
            okSecret = true;
            crystalball.OkSecret();
        }
    }
}
