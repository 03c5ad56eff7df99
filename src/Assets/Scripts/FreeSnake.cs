/*
 * A component whose Init method is empty; it holds no state.
 */
using UnityEngine;

public class FreeSnake : MonoBehaviour {

	public void Init() {
	}
}
