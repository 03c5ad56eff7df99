/*
 * A component whose Init method is empty; it holds no state.
 */
using UnityEngine;

public class CreditsText : MonoBehaviour {

	public void Init() {
	}
}
