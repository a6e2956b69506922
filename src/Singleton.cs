/*
 * Holds one component for the whole run, made on the first read of Instance on an object that
 * survives scene loads, together with the SimpleSQLManager that each database method here goes
 * through. Making it reads the User row into _DB_User at once. The deck list is filled only by
 * LoadDeckInfo_test, so makesql and TestPrint need that call to have run first. ChangeFonts loads
 * the font named after the current Localization language.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// One for the whole run, kept across scene loads: the user's row, the deck and the fonts.
/// </summary>
public class Singleton : MonoBehaviour {
	public static Singleton instance;
	public static Singleton Instance {
		get { MakeInstance(); return instance; }
	}
	public DB_User _DB_User;
	public int[] DinoIndex;
	// The stage scenes are named after their dinosaur.
	public string dinoSceneName {
		get { return Application.loadedLevelName; }
	}
	private SimpleSQLManager sql;
	private List<DB_Dino> deck;

	public static void MakeInstance() {
		if (instance != null)
			return;
		GameObject go = new GameObject("Singleton");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<Singleton>();
		instance.sql = go.AddComponent<SimpleSQLManager>();
		instance.LoadDB_User_test();
	}
	public void LoadDB_User_test() {
		_DB_User = sql.Query<DB_User>("SELECT U.IsFirst, U.OpenSlot FROM User U")[0];
	}
	public void First_join() {
		sql.Execute("UPDATE User SET IsFirst = ?", 0);
	}
	public void AddOpenslot(int count) {
		sql.Execute("UPDATE User SET OpenSlot = OpenSlot + ?", count);
		// The cached row goes up by the same count, so it matches the table without a reread: a
		// count of 2 on an OpenSlot of 3 gives 5 in both.
		_DB_User.OpenSlot += count;
	}
	public void LoadDeckInfo_test() {
		deck = sql.Query<DB_Dino>("SELECT I.DinoIndex, I.Name, I.Age, I.Feature, I.Height, I.Weight FROM Deck D JOIN Info I ON I.DinoIndex = D.DinoIndex ORDER BY D.rowid");
	}
	public int LoadDB_Deck_test() {
		return sql.Query<DB_Dino>("SELECT D.DinoIndex FROM Deck D").Count;
	}
	public void makesql() {
		DinoIndex = new int[deck.Count];
		for (int i = 0; i < deck.Count; i++)
			DinoIndex[i] = deck[i].DinoIndex;
	}
	public void TestPrint() {
		foreach (DB_Dino card in deck)
			Debug.Log("Deck card " + card.DinoIndex + " : " + card.Name);
	}
	public void DeleteBook(string name) {
		sql.Execute("DELETE FROM Deck WHERE DinoIndex IN (SELECT I.DinoIndex FROM Info I WHERE I.Name = ?)", name);
	}
	public void ChangeFonts(UILabel[] labels) {
		Font font = Resources.Load<Font>("Fonts/" + Localization.language);
		foreach (UILabel label in labels)
			label.trueTypeFont = font;
	}
}
