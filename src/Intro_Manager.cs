/*
 * Runs the title scene. Start creates and loads the user account when IsFirst is 1. It then picks
 * the localization language and the title texture from the system language and applies the
 * Singleton's fonts to every label. The button handlers load the next scene, the deck scene, or
 * quit, and the SceneChange flag allows only one load. RandomID hands out random numbers below
 * maxNum that this instance has not returned before.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;
public class Intro_Manager : MonoBehaviour {
	public int maxNum = 10000;
	public GameObject IntroUI;
	public int LocalID;
	public GameObject IDtext;
	public GameObject TitleTexture;
	public Texture[] Titles;
	public int numToAdd; /// The number to add to the list if it doesn't exist

	private SimpleSQLManager Sql;
	private List<int> randomList = new List<int>();	
	
	//씬 체인지 방지
	bool SceneChange = false;

	// Use this for initialization
	void Start () {
		Singleton.MakeInstance();
		
		if(Singleton.Instance._DB_User.IsFirst==1){
			Singleton.Instance.First_join();
			Singleton.Instance.LoadDB_User_test();
			Debug.Log("(first)Account Created at the first time : = " + Singleton.Instance._DB_User.IsFirst);
			
		}
		else
			
			Debug.Log("((Account Existed)Login Account User name := " + Singleton.Instance._DB_User.IsFirst);
		Sql = GetComponent<SimpleSQLManager> ();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The index below follows the same language mapping used for the clear banners: Korean 0,
		// other languages 1, Japanese 2, any Chinese 3.
		if(Application.systemLanguage==SystemLanguage.Korean)
		{
			Localization.language = "Korean";
		}
		else if(Application.systemLanguage==SystemLanguage.Japanese)
		{
			Localization.language = "Japanese";
		}
		else if(Application.systemLanguage==SystemLanguage.ChineseSimplified||Application.systemLanguage==SystemLanguage.ChineseTraditional||Application.systemLanguage==SystemLanguage.Chinese)
		{
			Localization.language = "Chinese";
		}
		else
			Localization.language = "English";

		int index = 0;
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			index = 0;
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			index = 2;
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese)
		{
			index = 3;
		}
		else
			index = 1;
		Debug.Log(TitleTexture);
		TitleTexture.GetComponent<UITexture>().mainTexture = Titles[index];
		Singleton.instance.ChangeFonts (FindObjectsOfType<UILabel> ());
	}
	/// <summary>
	/// Runs the same account creation as Start, but only when IsFirst is 0.
	/// </summary>
	public IEnumerator CompleLogin()
	{
		if(Singleton.Instance._DB_User.IsFirst==0)
		{
			//타이틀 로딩시최초 생성
			Singleton.Instance.First_join();
			Singleton.Instance.LoadDB_User_test();
		}
		yield return null;
	}
	void Update () {
			
	}
	


	/// <summary>
	/// Draws from Random.Range(0, maxNum), which excludes maxNum (0 to 9999 by default). It redraws
	/// while the value is already in randomList, then records it and returns it. The outer loop
	/// returns on its first pass. Example: if 42 was returned earlier and 42 is drawn again,
	/// another draw is made.
	/// </summary>
	public int RandomID()
	{
		int retVal = 0;


	    
	    
		
		while (retVal < maxNum)
		{
			
		    /// Get a random number below the maximum number, make sure the random number hasn't already been used
			numToAdd = Random.Range (0, maxNum);
			while(randomList.Contains(numToAdd)){
			numToAdd = Random.Range (0, maxNum);
			} 
			
			randomList.Add (numToAdd);
	        return numToAdd;/// Return the added random number
		}
		
		return numToAdd;
	}
	
	public void NextLevel()
	{
		if (SceneChange == false) {
			
			SceneChange = true;
			// Loads the scene whose build index is one above the current one.
			Application.LoadLevel(Application.loadedLevel + 1);

		}

	}
	public void Exit()
	{
        Application.Quit();

	}
	public void Deck()
	{
		if (SceneChange == false) {
			
			SceneChange = true;
			LoadingScreen.instance.Display=true;
			Application.LoadLevel("deck");
		}
		
	}
}
