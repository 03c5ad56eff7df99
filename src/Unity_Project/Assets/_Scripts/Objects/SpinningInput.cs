using UnityEngine;

public class SpinningInput : MonoBehaviour
{
    [HideInInspector] public bool catchInput;
    Crystalball crystalball;
    float progression;
    bool okSecret, tracking;
    Vector3 lastDir;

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

    // turning the finger around the screen centre spins the inside elements; three full turns find the secret
    void Update()
    {
        if (!catchInput || !Input.GetMouseButton(0))
        {
            tracking = false;
            return;
        }
        Vector3 dir = Input.mousePosition - new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        if (tracking)
        {
            float angle = System.MathF.Atan2(lastDir.x * dir.y - lastDir.y * dir.x, lastDir.x * dir.x + lastDir.y * dir.y) * Mathf.Rad2Deg;
            progression += angle;
            transform.Rotate(new Vector3(0f, 0f, angle));
        }
        tracking = true;
        lastDir = dir;
        if (!okSecret && Mathf.Abs(progression) >= 1080f)
        {
            okSecret = true;
            crystalball.OkSecret();
        }
    }
}
