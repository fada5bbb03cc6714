/*
 * Holds the prefs key names shared by the shop, HUD and pages; Checkcash copies the stored cash
 * into Cashtext, showing 0 when unset.
 */
using UnityEngine;

public class Upgradepage : MonoBehaviour {
	public static string Earnedcash = "Earnedcash";
	public static string Knifesavailable = "Knifesavailable";
	public static string Bombsavailable = "Bombsavailable";
	public static string Medikitavailable = "Medikitavailable";

	public TextMesh Cashtext;

	public static Upgradepage Mee;

	[HideInInspector]
	public bool Isclicked;

	void Awake(){
		Mee = this;
	}

	public void Checkcash(){
		Cashtext.text = string.Empty + PlayerPrefs.GetInt(Earnedcash);
	}
}
