/*
 * Hides the object on Init and ResetScene and shows it on StartScene; all three methods are
 * overridable.
 */
using UnityEngine;

public class SceneLocket : MonoBehaviour {

	public virtual void Init(){
		gameObject.SetActive(false);
	}

	public virtual void ResetScene(){
		gameObject.SetActive(false);
	}

	public virtual void StartScene(){
		gameObject.SetActive(true);
	}
}
