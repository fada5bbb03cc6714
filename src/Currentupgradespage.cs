/*
 * Holds the menu's three stock labels; SetAvailKitValues writes each stored count into its label,
 * 0 for an unset key. Awake makes the newest instance Mee.
 */
using UnityEngine;

public class Currentupgradespage : MonoBehaviour {
	public TextMesh Knifecount, Bombcount, Medikitcount;

	public static Currentupgradespage Mee;

	void Awake(){
		Mee = this;
	}

	public void SetAvailKitValues(){
		Knifecount.text = string.Empty + PlayerPrefs.GetInt(Upgradepage.Knifesavailable);
		Bombcount.text = string.Empty + PlayerPrefs.GetInt(Upgradepage.Bombsavailable);
		Medikitcount.text = string.Empty + PlayerPrefs.GetInt(Upgradepage.Medikitavailable);
	}
}
