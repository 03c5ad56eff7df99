/*
 * A fan that alternately tweens its helix speed toward -450°/s or back to 0 on each click. Update
 * rotates the helix by that speed unless the object is on the map. Spinning up swaps the current
 * loop for the spinning loop and plays wind. Petals also play once the Petals secret is at least
 * 1, and a value of 1 is promoted to 99. GoMap and LeaveMap pause and resume the particles
 * according to the spin and petal flags.
 */
using UnityEngine;
using DG.Tweening;

public class Fan : ObjectBase
{
    AudioSource interactionClip, loopSpinning;
    MeshRenderer digits;
    bool isSpinning;
    /// <summary>
    /// Degrees per second, between 0 and targetSpinSpeed; it is negative while spinning.
    /// </summary>
    float spinSpeed;
    float targetSpinSpeed;
    Transform helix;
    ParticleSystem petals, wind;
    bool petalsPlaying;

    public Fan() { }

    public override void Init(ObjectData _objectData)
    {
        base.Init(_objectData);
        interactionClip = R.get.sound.Get(name, 3);
        loopSpinning = R.get.sound.Get(name, 4);
        loopSpinning.loop = true;
        helix = transform.Find("fan/fan_helix");
        petals = transform.Find("petals").GetComponent<ParticleSystem>();
        wind = transform.Find("wind").GetComponent<ParticleSystem>();
        targetSpinSpeed = -450f;
    }

    protected override void OnClick()
    {
        base.OnClick();
        // Kills any speed tween in progress, so a click in the middle of a ramp reverses from the
        // current speed.
        DOTween.Kill("fanSpeed");
        if (!isSpinning)
        {
            isSpinning = true;
            // The duration scales with the distance left: 3 - 3·spin/target. Example: from rest it
            // is 3 s; from -225 it is 3 - 1.5 = 1.5 s.
            DOTween.To(() => spinSpeed, x => spinSpeed = x, targetSpinSpeed, (3 - (spinSpeed * 3 / targetSpinSpeed))).SetId("fanSpeed");
            if (loopSpinning != null)
            {
                currentLoop.Stop();
                currentLoop = loopSpinning;
                currentLoop.Play();
            }
            interactionClip.Play();
            wind.Play();
            if (R.get.saveManager.listSecrets["Petals"] >= 1)
            {
                petals.Play();
                petalsPlaying = true;
                if (R.get.saveManager.listSecrets["Petals"] == 1)
                {
                    R.get.saveManager.UpdateSecret("Petals", 99);
                }
            }
        }
        else
        {
            isSpinning = false;
            petalsPlaying = false;
            petals.Stop();
            wind.Stop();
            // Spin-down takes 3·spin/target seconds, for example 3 s from the full -450 and 1.5 s
            // from -225.
            DOTween.To(() => spinSpeed, x => spinSpeed = x, 0, (spinSpeed * 3 / targetSpinSpeed)).SetId("fanSpeed");
            if (currentLoop == loopSpinning)
            {
                currentLoop.Stop();
                currentLoop = loopClip;
                currentLoop.Play();
            }
            interactionClip.Play();
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        petalsPlaying = false;
        // isSpinning survives OnStart, so the particles are restarted to match it.
        if (isSpinning)
        {
            wind.Play();
            if (R.get.saveManager.listSecrets["Petals"] >= 1)
            {
                petals.Play();
                petalsPlaying = true;
                if (R.get.saveManager.listSecrets["Petals"] == 1)
                {
                    // Sets the value directly, while the click path goes through UpdateSecret.
                    R.get.saveManager.listSecrets["Petals"] = 99;
                }
            }
        }
        else
        {
            wind.Stop();
        }
    }

    protected override void Update()
    {
        base.Update();
        // Only negative speeds rotate the helix, so it stops once the tween reaches 0.
        if (spinSpeed < 0 && !onMap)        
            helix.Rotate(Vector3.forward, spinSpeed * Time.deltaTime);
    }

    public override void GoMap()
    {
        base.GoMap();
        if (petalsPlaying)
            petals.Stop();
        if (isSpinning)
            wind.Stop();
    }

    public override void LeaveMap()
    {
        base.LeaveMap();
        if (petalsPlaying)
            petals.Play();
        if (isSpinning)
            wind.Play();
    }
}
