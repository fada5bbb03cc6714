using UnityEngine;

public class Player : MonoBehaviour {
	public GameObject Knifeobj, Bombobj;
	public GameObject[] Enemies;
	public float Meleerange;

	public static Player Mee;

	[HideInInspector]
	public bool Isplayerdead, Ismeleeattack;

	void Awake(){
		Mee = this;
	}

	// The button stays active; only its collider takes clicks or not.
	public void Checkknifes(bool Isenabled){
		Knifeobj.GetComponent<Collider>().enabled = Isenabled;
	}

	public void Checkbombs(bool Isenabled){
		Bombobj.GetComponent<Collider>().enabled = Isenabled;
	}

	// The melee setup shows only while an active enemy stands within Meleerange.
	public void Checkenemies(){
		bool Isenemynear = false;
		foreach (GameObject Enemy in Enemies) {
			if (Enemy.activeSelf && Vector3.Distance(Enemy.transform.position, transform.position) <= Meleerange) {
				Isenemynear = true;
			}
		}
		UIcontrol.Mee.Meleesetup.SetActive(Isenemynear);
	}
}
