/*
 * A Unity in-scene shop with three panels, for knives, bombs and medikits, each with three priced
 * tiers. Knifeup, Bombup and Medikitup tween a panel in and show the cash stored in PlayerPrefs.
 * Knifedown, Bombdown and Medikitdown tween it out. Update raycasts each left-click release from
 * Cam and hands the hit object to Clickcontrol, which either buys a tier or closes the panel. When
 * UIcontrol.Mee exists, opening a panel disables the player's controls and schedules
 * Time.timeScale to drop to 0, and closing it schedules Showcontrols to restore speed and
 * controls.
 */
using UnityEngine;

public class Buyclick : MonoBehaviour {
	/// <summary>
	/// Cam is the camera whose ScreenPointToRay is used for clicks. Knifesset, Bombset and Medikit
	/// are the panel roots that are moved and whose children are faded, and Blackbg is the shared
	/// backdrop moved with whichever panel is open.
	/// </summary>
	public GameObject Cam, Knifesset, Bombset, Medikit, Blackbg;

	public GameObject Knifebg, Knifeclose, Knife1, Knife2, Knife3;
	public GameObject Buyknife1, Buyknife2, Buyknife3;
	public TextMesh Buytext, Avalilableamount;
	/// <summary>
	/// Tier prices for Buyknife1..3, indexed 0..2. Start reads indices 0, 1 and 2, so the array
	/// needs at least three entries, and Clickcontrol indexes it by the digit in the button name
	/// minus one.
	/// </summary>
	public float[] Knifecosts;

	public GameObject Bombbg, Bombclose, Bomb1, Bomb2, Bomb3;
	public GameObject Buybomb1, Buybomb2, Buybomb3;
	public TextMesh Buybombtext, BAvailableamount;
	public float[] Bombcosts;

	public GameObject Medikitbg, Mediclose, Medkit1, Medkit2, Medikit3;
	public GameObject Buymed1, Buymed2, Buymed3;
	public TextMesh Buymedtext, MAvailableamount;
	public float[] Medikitcosts;

	/// <summary>
	/// Set in Awake, so other scripts can reach this instance from Start onward; a second instance
	/// would overwrite it.
	/// </summary>
	public static Buyclick Mee;

	[HideInInspector]
	public string Knifesnow = "********************";
	[HideInInspector]
	public string Bombssetnow = "******************";
	[HideInInspector]
	public string Medikitnow = "********************";
	[HideInInspector]
	public string Buystatus = " ";

	float Availablecash;
	RaycastHit hit;
	Ray ray;
	/// <summary>
	/// Zero-based tier index of the last purchase, taken from the clicked button's name.
	/// </summary>
	int Buyvalue;

	/// <summary>
	/// Assigned in Awake rather than Start so the reference is ready before any other script's
	/// Start runs.
	/// </summary>
	void Awake(){
		Mee = this;
	}

	// Use this for initialization
	void Start () {
		Buystatus = " ";
		// Every child of the three panel roots is faded to alpha 0 almost at once, so all panels
		// start invisible until an ...up method fades them back in.
		foreach (Transform item in Knifesset.transform) {
			iTween.FadeTo(item.gameObject, iTween.Hash("a", 0, "time", 0.01f));
		}
		foreach (Transform item in Bombset.transform) {
			iTween.FadeTo(item.gameObject, iTween.Hash("a", 0, "time", 0.01f));
		}
		foreach (Transform item in Medikit.transform) {
			iTween.FadeTo(item.gameObject, iTween.Hash("a", 0, "time", 0.01f));
		}

		// Each buy button shows its price in a child named "Count". Clickcontrol later compares
		// that same text against "Equipped" and "Equip", so these labels double as purchase state.
		Buyknife1.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Knifecosts[0];
		Buyknife2.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Knifecosts[1];
		Buyknife3.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Knifecosts[2];

		Buybomb1.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Bombcosts[0];
		Buybomb2.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Bombcosts[1];
		Buybomb3.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Bombcosts[2];

		Buymed1.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Medikitcosts[0];
		Buymed2.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Medikitcosts[1];
		Buymed3.transform.FindChild("Count").GetComponent<TextMesh>().text = string.Empty + Medikitcosts[2];
		// Cash is stored as an int under the key Upgradepage.Earnedcash and copied into a float
		// here; each ...up method reads it again, so the copy is refreshed whenever a panel opens.
		Availablecash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
	}

	/// <summary>
	/// Opens the knife panel. The cash text is set first, then the panel and backdrop jump to y 0,
	/// and every element fades to full alpha over 0.1s after a 0.15s delay. All tweens ignore the
	/// time scale, so they still finish once the game is paused.
	/// </summary>
	public void Knifeup(){
		Availablecash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		Avalilableamount.text = string.Empty + Availablecash;
		iTween.MoveTo(Blackbg, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Knifesset, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));
		iTween.FadeTo(Knifebg, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buyknife1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buyknife2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buyknife3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buytext.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Avalilableamount.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Knifeclose.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		// This part runs only in gameplay scenes, where UIcontrol.Mee exists. Time is forced to
		// normal speed so the opening plays, and any earlier pending pause is replaced by a fresh
		// one 0.35s later. The melee setup and the player's knife and bomb checks are switched off
		// while shopping.
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			Time.timeScale = 1f;
			CancelInvoke ("Maketimeidle");
			Invoke ("Maketimeidle", 0.35f);

			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive (false);
			}
			Player.Mee.Checkbombs (false);
			Player.Mee.Checkknifes (false);
		}
		Buystatus = "Knife";
	}

	/// <summary>
	/// Closes the knife panel. The backdrop jumps to y 20 at once, while the panel slides to y 10
	/// over 0.35s after the same 0.15s delay as the fades. Unlike Bombdown and Medikitdown it does
	/// not set the time scale itself, and the close branch in Clickcontrol sets it to 1 before
	/// calling it.
	/// </summary>
	public void Knifedown(){
		iTween.MoveTo(Blackbg, iTween.Hash("y", 20, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Knifesset, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.15f, "ignoretimescale", true));
		iTween.FadeTo(Knifebg, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Knife3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buyknife1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buyknife2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buyknife3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buytext.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Avalilableamount.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Knifeclose.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		// In gameplay, a pause still pending from the open is cancelled, and Showcontrols is
		// queued 0.3s later to bring back speed and controls. Every Invoke pending on
		// Storepage.Mee is cancelled as well.
		if (UIcontrol.Mee) {
			CancelInvoke ("Maketimeidle");
			Invoke ("Showcontrols", 0.3f);
			Storepage.Mee.CancelInvoke ();
		}
		Buystatus = " ";
	}

	/// <summary>
	/// Opens the bomb panel in the same way as Knifeup, but the pause is queued 0.30s after opening
	/// rather than 0.35s.
	/// </summary>
	public void Bombup(){
		Availablecash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		BAvailableamount.text = string.Empty + Availablecash;
		iTween.MoveTo(Blackbg, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Bombset, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));

		iTween.FadeTo(Bombbg, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buybomb1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buybomb2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buybomb3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buybombtext.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(BAvailableamount.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Bombclose.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			Time.timeScale = 1f;
			CancelInvoke ("Maketimeidle");
			Invoke ("Maketimeidle", 0.30f);

			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive (false);
			}
			Player.Mee.Checkbombs (false);
			Player.Mee.Checkknifes (false);
		}
		Buystatus = "Bomb";
	}

	/// <summary>
	/// Closes the bomb panel. It sets normal speed first, then runs the same tween and reschedule
	/// sequence as Knifedown.
	/// </summary>
	public void Bombdown(){
		Time.timeScale = 1f;
		iTween.MoveTo(Blackbg, iTween.Hash("y", 20, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Bombset, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.15f, "ignoretimescale", true));

		iTween.FadeTo(Bombbg, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Bomb3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buybomb1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buybomb2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buybomb3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buybombtext.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(BAvailableamount.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Bombclose.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			CancelInvoke ("Maketimeidle");
			Invoke ("Showcontrols", 0.3f);
			Storepage.Mee.CancelInvoke ();
		}
		Buystatus = " ";
	}

	/// <summary>
	/// Opens the medikit panel in the same way as Bombup. The time scale is set to 1 both before
	/// the tweens and again inside the gameplay block.
	/// </summary>
	public void Medikitup(){
		Availablecash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		Time.timeScale = 1f;
		MAvailableamount.text = string.Empty + Availablecash;
		iTween.MoveTo(Blackbg, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Medikit, iTween.Hash("y", 0, "time", 0.01f, "ignoretimescale", true));
		iTween.FadeTo(Medikitbg, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medkit1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medkit2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medikit3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buymed1, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buymed2, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buymed3, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buymedtext.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(MAvailableamount.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Mediclose.gameObject, iTween.Hash("a", 1, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			Time.timeScale = 1f;
			CancelInvoke ("Maketimeidle");
			Invoke ("Maketimeidle", 0.30f);

			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive (false);
			}
			Player.Mee.Checkbombs (false);
			Player.Mee.Checkknifes (false);
		}
		Buystatus = "Medikit";
	}

	/// <summary>
	/// Closes the medikit panel. Because Showcontrols calls this method for a dead player, it must
	/// not schedule anything that Showcontrols does not cancel afterward.
	/// </summary>
	public void Medikitdown(){
		Time.timeScale = 1f;
		iTween.MoveTo(Blackbg, iTween.Hash("y", 20, "time", 0.01f, "ignoretimescale", true));
		iTween.MoveTo(Medikit, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.15f, "ignoretimescale", true));

		iTween.FadeTo(Medikitbg, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medkit1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medkit2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Medikit3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buymed1, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buymed2, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(Buymed3, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Buymedtext.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		iTween.FadeTo(MAvailableamount.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));

		iTween.FadeTo(Mediclose.gameObject, iTween.Hash("a", 0, "time", 0.1f, "delay", 0.15f,"easetype","Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			CancelInvoke ("Maketimeidle");
			Invoke ("Showcontrols", 0.3f);
			Storepage.Mee.CancelInvoke ();
		}
		Buystatus = " ";
	}

	void Maketimerun(){
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Reached only through Invoke after a panel opens. Setting the scale to 0 pauses gameplay,
	/// while the ignoretimescale tweens and Update's click handling keep working.
	/// </summary>
	void Maketimeidle(){
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Restores normal speed, then branches on whether the player is alive.
	/// </summary>
	void Showcontrols(){
		Time.timeScale = 1f;
		// For a living player, controls come back, the crosshair reappears if zoom was on, melee
		// attack is cleared and enemies are re-checked. The knife and bomb checks are turned back
		// on only for whichever of those objects is currently active.
		if (!Player.Mee.Isplayerdead) {
			UIcontrol.Mee.Enablecontrols();
			UIcontrol.Mee.Checkvalues();
			if(UIcontrol.Mee.Iszoomclicked){
				UIcontrol.Mee.Crosshairimage.SetActive(true);
			}
			if(Player.Mee){
				Player.Mee.Ismeleeattack=false;
				Player.Mee.Checkenemies();
			}
			
			if(Player.Mee.Knifeobj.activeSelf)
			{
				Player.Mee.Checkknifes(true);
			} 
			if(Player.Mee.Bombobj.activeSelf)
			{
				Player.Mee.Checkbombs(true);
			}
		} else {
			// For a dead player, controls stay off and all three panels are closed, whichever of
			// them was open.
			UIcontrol.Mee.Disablecontrols();
			Medikitdown();
			Knifedown();
			Bombdown();
			// Each close queued Showcontrols again; the panels are closed already.
			CancelInvoke ("Showcontrols");
		}
	}

	/// <summary>
	/// Clicks are handled on mouse-button release, and only when a Storepage instance exists and is
	/// not showing.
	/// </summary>
	void Update () {
		if (Input.GetMouseButtonUp (0)) {
			if(Storepage.Mee)
			{
				if(!Storepage.Mee.Isshowing){
					// When the canvas check returns true, the click is dropped, so a press on a
					// canvas element does not also reach a 3D button behind it.
					if (Checkforcanvasobjects.CheckForCanvasObjectsfunc ()) {
						return;
					}
					ray = Cam.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
					// The ray reaches 1000 units, and only the first collider hit is passed on.
					if (Physics.Raycast (ray, out hit, 1000.0f)) {
						Clickcontrol (hit.transform.gameObject);
					} 
				}
			}
		}
	}

	void Clickcontrol (GameObject Obj) {
		// Once the price label reads "Equipped", further clicks on that button fall through and
		// buy nothing, as do clicks on a price above the stored cash.
		if (Obj.name.Contains ("Buyknife") && Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped" && PlayerPrefs.GetInt(Upgradepage.Earnedcash) >= Knifecosts[int.Parse(Obj.name.Substring(8)) - 1]) {
			// A successful purchase cancels any pause still pending from the panel opening, so the
			// game keeps its current time scale.
			CancelInvoke ("Maketimeidle");
			// The tier comes from the text after the 8-character prefix "Buyknife". For example,
			// "Buyknife2" gives Substring(8) = "2", so Buyvalue is 1 and the price read is
			// Knifecosts[1].
			Buyvalue = int.Parse(Obj.name.Substring(8)) - 1;
			float Cashvalue = PlayerPrefs.GetInt(Upgradepage.Earnedcash) - Knifecosts[Buyvalue];
			// The price is within the cash, so the balance stays at 0 or above; the result is
			// rounded up before it is stored as an integer.
			PlayerPrefs.SetInt(Upgradepage.Earnedcash,Mathf.CeilToInt(Cashvalue));

			int Valueget = PlayerPrefs.GetInt(Upgradepage.Knifesavailable);
			// The stock grows by the tier number, not by one. For example, with 3 stored, buying
			// Buyknife2 (Buyvalue 1) stores 3 + 1 + 1 = 5.
			Valueget = Valueget + Buyvalue + 1;
			PlayerPrefs.SetInt(Upgradepage.Knifesavailable, Valueget);
			// Marking the label "Equipped" blocks every later purchase on this button until the
			// label is set to something else.
			Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
			// The current-upgrades page refreshes its kit counts when it exists; otherwise the
			// store page refreshes its coin-pack display.
			if(Currentupgradespage.Mee){
				Currentupgradespage.Mee.SetAvailKitValues ();
			}else if(Storepage.Mee){
				Storepage.Mee.ShowHighestcoinpack();
			}
			Buttonanim (Obj);
			if (Menupage.Mee) {
				Menusounds.Mee.Playbuttonsound (3);
			}
		}
		// This is a separate if, not an else-if, so it is tested even after a knife purchase. The
		// bomb tier is the text after the 7-character prefix "Buybomb", for example "Buybomb3"
		// gives index 2.
		if (Obj.name.Contains ("Buybomb") && Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped" && PlayerPrefs.GetInt(Upgradepage.Earnedcash) >= Bombcosts[int.Parse(Obj.name.Substring(7)) - 1]) {
			CancelInvoke ("Maketimeidle");
			Buyvalue = int.Parse(Obj.name.Substring(7)) - 1;
			float Cashvalue = PlayerPrefs.GetInt(Upgradepage.Earnedcash) - Bombcosts[Buyvalue];
			PlayerPrefs.SetInt(Upgradepage.Earnedcash,Mathf.CeilToInt(Cashvalue));

			int Valueget = PlayerPrefs.GetInt(Upgradepage.Bombsavailable);
			Valueget = Valueget + Buyvalue + 1;
			PlayerPrefs.SetInt(Upgradepage.Bombsavailable, Valueget);
			Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
			if(Currentupgradespage.Mee){
				Currentupgradespage.Mee.SetAvailKitValues ();
			}else if(Storepage.Mee){
				Storepage.Mee.ShowHighestcoinpack();
			}
			Buttonanim (Obj);
			if (Menupage.Mee) {
				Menusounds.Mee.Playbuttonsound (3);
			}
		}else if (Obj.name.Contains ("Buymedikit") && Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped" && PlayerPrefs.GetInt(Upgradepage.Earnedcash) >= Medikitcosts[int.Parse(Obj.name.Substring(10)) - 1]) {
			CancelInvoke ("Maketimeidle");
			Buyvalue = int.Parse(Obj.name.Substring(10)) - 1;
			float Cashvalue = PlayerPrefs.GetInt(Upgradepage.Earnedcash) - Medikitcosts[Buyvalue];
			PlayerPrefs.SetInt(Upgradepage.Earnedcash,Mathf.CeilToInt(Cashvalue));

			int Valueget = PlayerPrefs.GetInt(Upgradepage.Medikitavailable);
			Valueget = Valueget + Buyvalue + 1;
			PlayerPrefs.SetInt(Upgradepage.Medikitavailable, Valueget);
			Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
			if(Currentupgradespage.Mee){
				Currentupgradespage.Mee.SetAvailKitValues ();
			}else if(Storepage.Mee){
				Storepage.Mee.ShowHighestcoinpack();
			}
			Buttonanim (Obj);
			if (Menupage.Mee) {
				Menusounds.Mee.Playbuttonsound (3);
			}
		}
		else if (Obj.name == "Knifeclose" || (Obj.name.Contains ("Buyknife")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {
			// Setting full speed before Knifedown matters, because Knifedown itself does not touch
			// the time scale.
			Time.timeScale = 1f;
			Knifedown();
			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}
			// On the upgrades page, Upgradepage.Mee.Isclicked is cleared and the cash is
			// re-checked after the panel closes, and button sound 3 is played.
			if(Currentupgradespage.Mee){
				Upgradepage.Mee.Isclicked=false;
				Upgradepage.Mee.Checkcash();
				Menusounds.Mee.Playbuttonsound (3);
			}
			Buttonanim (Obj);
		}
		else if (Obj.name == "Bombclose" || (Obj.name.Contains ("Buybomb")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {
			Time.timeScale = 1f;
			Bombdown();
			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}
			if(Currentupgradespage.Mee){
				Upgradepage.Mee.Isclicked=false;
				Upgradepage.Mee.Checkcash();
				Menusounds.Mee.Playbuttonsound (3);
			}
			Buttonanim (Obj);
		}
		else if (Obj.name == "Medikitclose" || (Obj.name.Contains ("Buymedikit")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {
			Time.timeScale = 1f;
			Medikitdown();
			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}
			if(Currentupgradespage.Mee){
				Upgradepage.Mee.Isclicked=false;
				Upgradepage.Mee.Checkcash();
				Menusounds.Mee.Playbuttonsound (3);
			}
			Buttonanim (Obj);
		}
	}

	/// <summary>
	/// Gives the clicked object a brief shrink-and-return pulse of -0.05 on x and y over 0.75s.
	/// Unlike the panel tweens, it does not pass ignoretimescale.
	/// </summary>
	void Buttonanim (GameObject obj){
		iTween.PunchScale (obj, iTween.Hash("x", -0.05, "y", -0.05, "time", 0.75f,"easetype","Linear"));
	}
}
