using UnityEngine;

//the viewer scene's menu
public class MenuManager : MonoBehaviour {
}
