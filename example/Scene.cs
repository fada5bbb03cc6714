/*
 * Builds the object tree that the shop's behaviours are wired to, and lets the host judge and
 * click objects by position. Build stores the cash and adds a camera, an EventSystem and a canvas
 * button. It then adds the shop with three panels made by Set, the store page, and either the game
 * HUD and player or the menu pages and sounds. Visible and Click measure each object's offset from
 * the camera, and Click hands that offset to Engine.Release so the next frame sees the mouse
 * released there.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

// The shop's scenes as their Unity scenes hold them, built by the host for the example and the tests.
public static class Scene {
	static Transform Cam;

	/// <summary>
	/// Every object gets a Renderer, so Visible and fades apply to it. It gets a TextMesh only when
	/// text is given (an empty string still adds one), and a Collider, which raycasts need, only on
	/// request.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float width = 1f, float height = 1f, string text = null, bool collider = false) {
		GameObject obj = new GameObject (name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3 (x, y, 0f);
		obj.transform.localScale = new Vector3 (width, height, 1f);
		obj.AddComponent<Renderer> ();
		if (text != null) {
			obj.AddComponent<TextMesh> ().text = text;
		}
		if (collider) {
			obj.AddComponent<Collider> ();
		}
		return obj;
	}

	static TextMesh Text (string name, Transform parent, float x, float y) {
		return Make (name, parent, x, y, 2f, 1f, string.Empty).GetComponent<TextMesh> ();
	}

	// One panel, parked at y 10: backdrop, three items, three buy buttons with their price labels,
	// a title, the cash label and the close button.
	static GameObject[] Set (string kind, string title) {
		Transform set = new GameObject (kind + "set").transform;
		// Onscreen allows 5 units from the camera at y 0, so a panel at y 10 is out of sight until
		// it is moved.
		set.position = new Vector3 (0f, 10f, 0f);
		// Slots: 0 root, 1 backdrop, 2 to 4 items, 5 to 7 buttons, 8 title, 9 cash, 10 close;
		// Build reads them by these indices.
		GameObject[] items = new GameObject[11];
		items[0] = set.gameObject;
		items[1] = Make (kind + "bg", set, 0f, 0f, 14f, 8f);
		for (int i = 1; i <= 3; i++) {
			// x is 4i - 8: -4, 0 and 4 for tiers 1 to 3.
			items[1 + i] = Make (kind + i, set, 4f * i - 8f, 1f);
			items[4 + i] = Make ("Buy" + kind.ToLower () + i, set, 4f * i - 8f, -2f, 3f, 1f, null, true);
			// Not kept in the array; Print and the tests find it by name under its button.
			Make ("Count", items[4 + i].transform, 0f, 0f, 3f, 1f, string.Empty);
		}
		items[8] = Make (kind + "text", set, -3f, 3.5f, 6f, 1f, title);
		items[9] = Make (kind + "cash", set, 3f, 3.5f, 2f, 1f, string.Empty);
		items[10] = Make (kind + "close", set, 6.5f, 3.5f, 1f, 1f, null, true);
		return items;
	}

	// Stores the cash and builds the game scene or the menu scene.
	public static void Build (bool game, int cash) {
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, cash);
		Cam = new GameObject ("Camera").transform;
		Cam.position = new Vector3 (0f, 0f, -10f);
		Cam.gameObject.AddComponent<Camera> ();
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		Transform canvas = new GameObject ("Canvas").transform;
		canvas.gameObject.AddComponent<Canvas> ();
		// Covers x 5 to 6 at y -2, overlapping Buyknife3 (x 2.5 to 5.5) once its panel sits at y
		// 0.
		Make ("Canvasbutton", canvas, 5.5f, -2f);

		Buyclick shop = new GameObject ("Shop").AddComponent<Buyclick> ();
		shop.Cam = Cam.gameObject;
		// Parked at y 20, off screen like the panels.
		shop.Blackbg = Make ("Blackbg", null, 0f, 20f, 16f, 10f);
		GameObject[] s = Set ("Knife", "Knives");
		shop.Knifesset = s[0]; shop.Knifebg = s[1]; shop.Knife1 = s[2]; shop.Knife2 = s[3]; shop.Knife3 = s[4];
		shop.Buyknife1 = s[5]; shop.Buyknife2 = s[6]; shop.Buyknife3 = s[7];
		shop.Buytext = s[8].GetComponent<TextMesh> (); shop.Avalilableamount = s[9].GetComponent<TextMesh> (); shop.Knifeclose = s[10];
		shop.Knifecosts = new float[] { 50f, 100f, 150f };
		s = Set ("Bomb", "Bombs");
		shop.Bombset = s[0]; shop.Bombbg = s[1]; shop.Bomb1 = s[2]; shop.Bomb2 = s[3]; shop.Bomb3 = s[4];
		shop.Buybomb1 = s[5]; shop.Buybomb2 = s[6]; shop.Buybomb3 = s[7];
		shop.Buybombtext = s[8].GetComponent<TextMesh> (); shop.BAvailableamount = s[9].GetComponent<TextMesh> (); shop.Bombclose = s[10];
		shop.Bombcosts = new float[] { 80f, 160f, 240f };
		s = Set ("Medikit", "Medikits");
		shop.Medikit = s[0]; shop.Medikitbg = s[1]; shop.Medkit1 = s[2]; shop.Medkit2 = s[3]; shop.Medikit3 = s[4];
		shop.Buymed1 = s[5]; shop.Buymed2 = s[6]; shop.Buymed3 = s[7];
		shop.Buymedtext = s[8].GetComponent<TextMesh> (); shop.MAvailableamount = s[9].GetComponent<TextMesh> (); shop.Mediclose = s[10];
		shop.Medikitcosts = new float[] { 40f, 80f, 120f };

		Storepage store = new GameObject ("Storepage").AddComponent<Storepage> ();
		store.Highestcoinpack = Make ("Highestcoinpack", null, 0f, -4.5f, 4f, 1f, "Best coin pack");
		store.Highestcoinpack.SetActive (false);
		if (game) {
			UIcontrol ui = new GameObject ("UIcontrol").AddComponent<UIcontrol> ();
			ui.Controls = Make ("Controls", null, 6f, -4f, 3f, 1f);
			ui.Meleesetup = Make ("Meleesetup", null, 3f, -4f);
			ui.Crosshairimage = Make ("Crosshair", null, 0f, 0f);
			ui.Crosshairimage.SetActive (false);
			Player player = new GameObject ("Player").AddComponent<Player> ();
			player.Knifeobj = Make ("Knifebutton", null, -7f, -4f, 1f, 1f, null, true);
			player.Bombobj = Make ("Bombbutton", null, -5.5f, -4f, 1f, 1f, null, true);
			// The player stays at the origin, so this enemy is sqrt 10, about 3.16, away: within
			// Meleerange 4.
			player.Enemies = new GameObject[] { Make ("Enemy", null, -3f, 1f) };
			player.Meleerange = 4f;
		} else {
			Upgradepage upgrades = new GameObject ("Upgradepage").AddComponent<Upgradepage> ();
			upgrades.Cashtext = Text ("Cashtext", null, -6f, 4.5f);
			Currentupgradespage kits = new GameObject ("Currentupgradespage").AddComponent<Currentupgradespage> ();
			kits.Knifecount = Text ("Knifecount", null, -6f, 3.5f);
			kits.Bombcount = Text ("Bombcount", null, -6f, 2.5f);
			kits.Medikitcount = Text ("Medikitcount", null, -6f, 1.5f);
			new GameObject ("Menupage").AddComponent<Menupage> ();
			Menusounds sounds = new GameObject ("Menusounds").AddComponent<Menusounds> ();
			sounds.gameObject.AddComponent<AudioSource> ();
			// The clips are named Button0 to Button3, and Playbuttonsound picks one by index.
			sounds.Buttonsounds = new AudioClip[4];
			for (int i = 0; i < 4; i++) {
				sounds.Buttonsounds[i] = new AudioClip { name = "Button" + i };
			}
		}
	}

	public static GameObject Find (string name) {
		return Engine.Objects.Find (o => o.name == name);
	}

	// The screen shows 8 units either side of the camera and 5 up and down.
	static bool Onscreen (GameObject obj) {
		Vector3 p = obj.transform.position - Cam.position;
		// The camera's z is ignored; only x and y matter.
		return Math.Abs (p.x) <= 8f && Math.Abs (p.y) <= 5f;
	}

	public static bool Visible (GameObject obj) {
		Renderer renderer = obj.GetComponent<Renderer> ();
		// Unlike Click, this also needs a renderer with alpha above zero, so faded items are not
		// printed.
		return obj.activeInHierarchy && renderer && renderer.material.color.a > 0f && Onscreen (obj);
	}

	// Releases the mouse over that object and runs a frame; false, and nothing clicked, for an
	// unknown name or an object off screen.
	public static bool Click (string name) {
		GameObject obj = Find (name);
		if (obj == null || !obj.activeInHierarchy || !Onscreen (obj)) {
			return false;
		}
		// The offset is a screen point; Camera.ScreenPointToRay adds the camera position back.
		Engine.Release (obj.transform.position - Cam.position);
		Engine.Run (0.02f);
		return true;
	}
}
