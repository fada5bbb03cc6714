using UnityEngine;

// Marks the menu scene.
public class Menupage : MonoBehaviour {
	public static Menupage Mee;

	void Awake(){
		Mee = this;
	}
}
