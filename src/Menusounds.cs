/*
 * Plays the clip at the given index once through this object's AudioSource.
 */
using UnityEngine;

public class Menusounds : MonoBehaviour {
	public AudioClip[] Buttonsounds;

	public static Menusounds Mee;

	void Awake(){
		Mee = this;
	}

	public void Playbuttonsound(int Number){
		GetComponent<AudioSource>().PlayOneShot(Buttonsounds[Number]);
	}
}
