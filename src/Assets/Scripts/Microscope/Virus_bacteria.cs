/*
 * Gives each microbe a random size and tilt once, and restores that pose whenever it is
 * re-enabled. On click it tweens a short random drift, a spin and a squash, and plays a poke sound
 * through the current MicroscopeZenith.
 */
using UnityEngine;
using DG.Tweening;

public class Virus_bacteria : MonoBehaviour
{
    Vector3 basePos;
    Quaternion baserot;

    public void Init()
    {
        transform.localScale *= Random.Range(0.9f, 1.2f);
        transform.Rotate(new Vector3(Random.Range(-20f, 20f), Random.Range(-20f, 20f), Random.Range(-20f, 20f)));
        basePos = transform.localPosition;
        baserot = transform.localRotation;
    }

    void OnEnable()
    {
        // At scene start OnEnable runs before the Init call made from VirusWatchManager.Start.
        // basePos would then still be zero, so the first second is skipped.
        if (Time.time > 1)
        {
            transform.localPosition = basePos;
            transform.localRotation = baserot;
        }
    }

    void OnMouseDown()
    {
        transform.DOMove(transform.position + (Vector3)Random.insideUnitCircle * Random.Range(1f, 2f), 0.7f).SetEase(Ease.OutQuad);
        transform.DOLocalRotate(new Vector3(Random.Range(-720f, 720f), Random.Range(-720f, 720f), Random.Range(-720f, 720f)), 0.7f).SetEase(Ease.OutQuad);
        transform.DOPunchScale(-transform.localScale * 0.5f, 0.2f, 1, 1);

        MicroscopeZenith microscope = (MicroscopeZenith)R.get.objHolder.currentObject;
        microscope.pokeSound1();
    }


}
