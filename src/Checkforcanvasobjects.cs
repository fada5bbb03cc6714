using UnityEngine;
using UnityEngine.EventSystems;

public class Checkforcanvasobjects : MonoBehaviour {
	// True when the pointer is over a canvas UI object; no EventSystem in the scene means no.
	public static bool CheckForCanvasObjectsfunc(){
		return EventSystem.current && EventSystem.current.IsPointerOverGameObject();
	}
}
