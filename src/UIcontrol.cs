using UnityEngine;

public class UIcontrol : MonoBehaviour {
	public GameObject Controls, Meleesetup, Crosshairimage;

	public static UIcontrol Mee;

	[HideInInspector]
	public bool Iszoomclicked;

	void Awake(){
		Mee = this;
	}

	public void Disablecontrols(){
		Controls.SetActive(false);
	}

	public void Enablecontrols(){
		Controls.SetActive(true);
	}

	// The knife and bomb buttons show only while there are knives and bombs in stock.
	public void Checkvalues(){
		Player.Mee.Knifeobj.SetActive(PlayerPrefs.GetInt(Upgradepage.Knifesavailable) > 0);
		Player.Mee.Bombobj.SetActive(PlayerPrefs.GetInt(Upgradepage.Bombsavailable) > 0);
	}
}
