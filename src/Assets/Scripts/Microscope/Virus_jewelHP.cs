/*
 * A slowly spinning jewel. A tap spins it with particles. When isForSkull is set, a tap instead
 * runs a one-time sequence: focus is frozen, rotation, position and scale are tweened, the
 * microscope jewel is flagged on eventManager, and the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class Virus_jewelHP : MonoBehaviour
{
    public bool isForSkull;
    bool stopRot;

    void LateUpdate()
    {
        if (!stopRot)
        {
            transform.Rotate(Vector3.up + Vector3.right, 20 * Time.deltaTime);
        }
    }

    void OnMouseDown()
    {
        // stopRot also keeps the skull sequence from starting twice.
        if (stopRot) return;
        if (isForSkull)
        {
            R.get.objHolder.FreezeFocus();

            stopRot = true;
            transform.DOLocalRotate(new Vector3(-20, -173, 164), 1.1f).SetEase(Ease.OutQuad);
            transform.DOLocalMoveY(-12, 0.1f);
            transform.DOLocalMoveZ(-1.3f, 0.7f).SetEase(Ease.InOutSine);
            // This move starts after the 0.7 s move ends and finishes at 1.7 s, when EndSkullJewel
            // runs.
            transform.DOLocalMoveZ(10.6f, 1).SetDelay(0.7f).SetEase(Ease.InOutQuart).OnComplete(EndSkullJewel);
            transform.DOScale(6.65f, 1).SetEase(Ease.InQuad).SetDelay(0.3f);

            MicroscopeZenith microscope = (MicroscopeZenith)R.get.objHolder.currentObject;
            microscope.pokeSound3();

            R.get.eventManager.hasJewelMicroscope = true;
            R.get.sound.Get("Skull", 5);
        }
        else
        {
            transform.DORotate(Vector3.right * Random.Range(220f, 720f), 0.7f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuart);
            GetComponent<ParticleSystem>().Play();
            transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            MicroscopeZenith microscope = (MicroscopeZenith)R.get.objHolder.currentObject;
            microscope.pokeSound3();
        }
    }

    private void EndSkullJewel()
    {
        R.get.objHolder.AllowFocus();
        // Releases the focus frozen at the start of the sequence, then unparents the jewel before
        // destroying it.
        transform.parent = null;
        Destroy(gameObject);
    }
}
