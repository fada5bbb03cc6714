using UnityEngine;

public class Storepage : MonoBehaviour {
	public GameObject Highestcoinpack;

	public static Storepage Mee;

	// True while the coin store page itself is open.
	[HideInInspector]
	public bool Isshowing;

	void Awake(){
		Mee = this;
	}

	public void ShowHighestcoinpack(){
		Highestcoinpack.SetActive(true);
	}

	public void Cancelit(){
		Highestcoinpack.SetActive(false);
	}
}
