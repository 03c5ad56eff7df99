/*
 * Passes releases on a trumpet piston to the Trumpet component two levels up, which animates and
 * plays that piston.
 */
using UnityEngine;

public class PistonTrumpet : MonoBehaviour
{
	private int id;
	/// <summary>
	/// Stays false until Init, so clicks before Init do nothing.
	/// </summary>
	private bool okClick;
	private Trumpet trumpet;

	public void Init(int num) {
		id = num;
		trumpet = transform.parent.parent.GetComponent<Trumpet>();
		okClick = true;
	}

	protected void OnMouseUp() {
		if (okClick)
			OnClick ();
	}

	private void OnClick() {
		// The trigger name is built from id; for example, id 2 fires "piston2".
		trumpet.anim.SetTrigger("piston"+id);
		trumpet.anim.SetTrigger("poot");
		trumpet.PlayPiston(id);
	}
}
