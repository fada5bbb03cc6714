/*
 * Drives the shop through Scene and Engine as the host does, and asserts stored prefs, positions,
 * alphas, labels and the time scale. Build resets the engine, the time scale and the stock, then
 * builds a scene with 500 cash and runs its first frame. The helpers read objects by name, so a
 * misspelt name throws a NullReferenceException.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds its scene with the example's own scene code and drives it as the host does.
public class ShopTests {
	static void Build (bool game) {
		// Destroys the previous scene's objects, so old singletons test false and Find cannot
		// return them.
		Engine.Unload ();
		// A test that ends with time stopped would otherwise leave deltaTime at zero for the next
		// test.
		Time.timeScale = 1f;
		// Cash needs no reset, as Build stores it.
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 0);
		PlayerPrefs.SetInt (Upgradepage.Bombsavailable, 0);
		PlayerPrefs.SetInt (Upgradepage.Medikitavailable, 0);
		Scene.Build (game, 500);
		Engine.Run (0.02f);
	}

	static bool Active (string name) {
		// Reads activeSelf, not whether a parent is active.
		return Scene.Find (name).activeSelf;
	}

	static float Alpha (string name) {
		// The alpha of the object's own renderer, not its children's.
		return Scene.Find (name).GetComponent<Renderer> ().material.color.a;
	}

	static float Y (string name) {
		return Scene.Find (name).transform.position.y;
	}

	static string Text (string name) {
		return Scene.Find (name).GetComponent<TextMesh> ().text;
	}

	static string Count (string name) {
		return Scene.Find (name).transform.FindChild ("Count").GetComponent<TextMesh> ().text;
	}

	static int Stored (string key) {
		return PlayerPrefs.GetInt (key);
	}

	[Fact]
	public void Startfadesoutthesetsandshowstheprices () {
		Build (false);
		// Five frames of 0.02 s.
		Engine.Run (0.1f);
		foreach (GameObject set in new GameObject[] { Buyclick.Mee.Knifesset, Buyclick.Mee.Bombset, Buyclick.Mee.Medikit }) {
			foreach (Transform item in set.transform) {
				Assert.Equal (0f, item.GetComponent<Renderer> ().material.color.a);
			}
		}
		Assert.Equal ("50", Count ("Buyknife1"));
		Assert.Equal ("160", Count ("Buybomb2"));
		Assert.Equal ("120", Count ("Buymedikit3"));
	}

	[Fact]
	public void Openingapanelingameshowsitandstopsplay () {
		Build (true);
		Buyclick.Mee.Knifeup ();
		// 25 frames of 0.02 s.
		Engine.Run (0.5f);
		Assert.Equal (0f, Y ("Blackbg"));
		Assert.Equal (0f, Y ("Knifeset"));
		Assert.Equal (1f, Alpha ("Buyknife1"));
		Assert.Equal ("500", Text ("Knifecash"));
		Assert.False (Active ("Controls"));
		Assert.False (Active ("Meleesetup"));
		Assert.False (Scene.Find ("Knifebutton").GetComponent<Collider> ().enabled);
		Assert.False (Scene.Find ("Bombbutton").GetComponent<Collider> ().enabled);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void Timestopsonlyafterthefadesandaclosebeforecancelsit () {
		Build (true);
		Buyclick.Mee.Knifeup ();
		// After 0.3 s the fade is complete but time still runs; by 0.4 s it has stopped.
		Engine.Run (0.3f);
		Assert.Equal (1f, Alpha ("Buyknife1"));
		Assert.Equal (1f, Time.timeScale);
		Engine.Run (0.1f);
		Assert.Equal (0f, Time.timeScale);
		// Reopened with time stopped and closed 0.1 s later; the test expects time back at 1 a
		// second on.
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.1f);
		Scene.Click ("Knifeclose");
		Engine.Run (1f);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void Buyingchargesthepriceandstocksthetier () {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Build (false);
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.5f);
		Assert.True (Scene.Click ("Buyknife2"));
		// 500 - 100 = 400, and tier 2 adds 2 knives.
		Assert.Equal (400, Stored (Upgradepage.Earnedcash));
		Assert.Equal (2, Stored (Upgradepage.Knifesavailable));
		Assert.Equal ("Equipped", Count ("Buyknife2"));
		Assert.Equal ("2", Text ("Knifecount"));
		Assert.Contains ("sound Button3", output.ToString ());
		Engine.Run (0.1f);
		// 0.1 s after the purchase, the button's scale is expected to be off its 3, mid punch.
		Assert.NotEqual (3f, Scene.Find ("Buyknife2").transform.localScale.x);
		// An "Equipped" button buys nothing.
		Scene.Click ("Buyknife2");
		Assert.Equal (400, Stored (Upgradepage.Earnedcash));
		Assert.Equal (2, Stored (Upgradepage.Knifesavailable));

		Build (true);
		Buyclick.Mee.Bombup ();
		Engine.Run (0.5f);
		Scene.Click ("Buybomb3");
		// 500 - 240 = 260.
		Assert.Equal (260, Stored (Upgradepage.Earnedcash));
		Assert.Equal (3, Stored (Upgradepage.Bombsavailable));
		Assert.True (Active ("Highestcoinpack"));

		// The cash is rounded up.
		Build (false);
		Buyclick.Mee.Medikitcosts[0] = 39.5f;
		Buyclick.Mee.Medikitup ();
		Engine.Run (0.5f);
		Scene.Click ("Buymedikit1");
		// 500 - 39.5 = 460.5, rounded up to 461.
		Assert.Equal (461, Stored (Upgradepage.Earnedcash));
		Assert.Equal (1, Stored (Upgradepage.Medikitavailable));
	}

	[Fact]
	public void Apurchaseischargedfromwhatisleftandneedsthatmuch () {
		Build (false);
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.5f);
		Scene.Click ("Buyknife1");
		Scene.Click ("Buyknife2");
		// 500 - 50 = 450, then 450 - 100 = 350; the stock is 1 + 2 = 3.
		Assert.Equal (350, Stored (Upgradepage.Earnedcash));
		// A price above the cash buys nothing.
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 100);
		Scene.Click ("Buyknife3");
		Scene.Click ("Knifeclose");
		Buyclick.Mee.Bombup ();
		Engine.Run (0.5f);
		Scene.Click ("Buybomb2");
		Scene.Click ("Bombclose");
		Buyclick.Mee.Medikitup ();
		Engine.Run (0.5f);
		Scene.Click ("Buymedikit3");
		Assert.Equal (100, Stored (Upgradepage.Earnedcash));
		Assert.Equal (3, Stored (Upgradepage.Knifesavailable));
		Assert.Equal (0, Stored (Upgradepage.Bombsavailable));
		Assert.Equal (0, Stored (Upgradepage.Medikitavailable));
		Assert.Equal ("150", Count ("Buyknife3"));
	}

	[Fact]
	public void Aclickonagamebuttonshowsnocoinpack () {
		Build (true);
		// Knifebutton has a collider, yet the coin pack is expected to stay hidden.
		Scene.Click ("Knifebutton");
		Assert.False (Active ("Highestcoinpack"));
	}

	[Fact]
	public void Closingamenupanelparksitandrefreshesthepage () {
		Build (false);
		Upgradepage.Mee.Isclicked = true;
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.5f);
		Scene.Click ("Buyknife1");
		Storepage.Mee.ShowHighestcoinpack ();
		Scene.Click ("Knifeclose");
		Engine.Run (0.6f);
		Assert.Equal (20f, Y ("Blackbg"));
		Assert.Equal (10f, Y ("Knifeset"));
		Assert.Equal (0f, Alpha ("Buyknife1"));
		Assert.False (Active ("Highestcoinpack"));
		Assert.False (Upgradepage.Mee.Isclicked);
		// 500 - 50 = 450.
		Assert.Equal ("450", Text ("Cashtext"));
		Assert.Equal ("1", Text ("Knifecount"));
	}

	static void Openandclosetheknifepanel () {
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.5f);
		Scene.Click ("Knifeclose");
	}

	[Fact]
	public void Closingingamebringsbackthehudbystockzoomandenemies () {
		Build (true);
		GameObject enemy = Player.Mee.Enemies[0];
		// 50 units away, far beyond Meleerange 4.
		enemy.transform.position = new Vector3 (0f, 0f, 50f);
		Openandclosetheknifepanel ();
		// 0.2 s after the close the HUD is still off; by 0.4 s it is back.
		Engine.Run (0.2f);
		Assert.False (Active ("Controls"));
		Engine.Run (0.2f);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Active ("Controls"));
		Assert.False (Active ("Knifebutton"));
		Assert.False (Active ("Bombbutton"));
		Assert.False (Active ("Crosshair"));
		Assert.False (Active ("Meleesetup"));

		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 1);
		PlayerPrefs.SetInt (Upgradepage.Bombsavailable, 2);
		UIcontrol.Mee.Iszoomclicked = true;
		Player.Mee.Ismeleeattack = true;
		// Back at about 3.16 units, within range.
		enemy.transform.position = new Vector3 (-3f, 1f, 0f);
		Openandclosetheknifepanel ();
		Engine.Run (0.4f);
		Assert.True (Scene.Find ("Knifebutton").GetComponent<Collider> ().enabled);
		Assert.True (Scene.Find ("Bombbutton").GetComponent<Collider> ().enabled);
		Assert.True (Active ("Knifebutton"));
		Assert.True (Active ("Crosshair"));
		Assert.True (Active ("Meleesetup"));
		Assert.False (Player.Mee.Ismeleeattack);

		// Checkenemies skips an inactive enemy even within range.
		enemy.SetActive (false);
		Openandclosetheknifepanel ();
		Engine.Run (0.4f);
		Assert.False (Active ("Meleesetup"));
	}

	[Fact]
	public void Adeadplayergetscontrolsoffandeverypanelclosedonce () {
		Build (true);
		Player.Mee.Isplayerdead = true;
		Buyclick.Mee.Knifeup ();
		Buyclick.Mee.Bombup ();
		Engine.Run (0.5f);
		// With the player dead, closing one panel is expected to park both open ones and leave the
		// controls off.
		Scene.Click ("Knifeclose");
		Engine.Run (1f);
		Assert.False (Active ("Controls"));
		Assert.Equal (20f, Y ("Blackbg"));
		Assert.Equal (10f, Y ("Knifeset"));
		Assert.Equal (10f, Y ("Bombset"));
		// The medikit panel still opens afterwards.
		Buyclick.Mee.Medikitup ();
		Engine.Run (1f);
		Assert.Equal (0f, Y ("Medikitset"));
	}

	[Fact]
	public void Aclickreachestheshoponlyonacolliderclearofthecanvasandstorepage () {
		Build (false);
		Buyclick.Mee.Knifeup ();
		Engine.Run (0.5f);
		// Over Buyknife3 where the canvas button covers it, then over no collider.
		Engine.Release (new Vector3 (5.2f, -2f, 0f));
		Engine.Run (0.02f);
		Engine.Release (new Vector3 (0f, -4.5f, 0f));
		Engine.Run (0.02f);
		// With the store page showing, the click must buy nothing.
		Storepage.Mee.Isshowing = true;
		Scene.Click ("Buyknife3");
		Assert.Equal (500, Stored (Upgradepage.Earnedcash));
		Storepage.Mee.Isshowing = false;
		Scene.Click ("Buyknife3");
		// 500 - 150 = 350.
		Assert.Equal (350, Stored (Upgradepage.Earnedcash));
	}
}
