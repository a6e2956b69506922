/*
 * Builds the deck screen. Start loads deck data through the Singleton, writes the count label,
 * then creates one card under CardGrid for each entry of Singleton.Instance.DinoIndex. Each card
 * takes its sprite from DinoSprites by index and its object name from the Info table through
 * SimpleSQL.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

public class DeckManager : MonoBehaviour
{
    public GameObject Deck_Manager;
    public GameObject CommonCard;  
    public Sprite[] DinoSprites;
    public GameObject CardGrid;
    public GameObject CardNumber;
    public GameObject adsButton;
    public GameObject ScrollBar;

    /// <summary>
    /// Keeps GoTitle from starting a second level load while one is already in progress.
    /// </summary>
    private bool SceneChange;

    public void GoTitle()
    {
        if (!SceneChange)
        {
            SceneChange = true;
            LoadingScreen.instance.Display = true;
            Application.LoadLevel(0);
        }
    }
	// Use this for initialization
	void Start ()
    {        
        Deck_Manager = GameObject.Find("DeckManager");
        Singleton.Instance.LoadDeckInfo_test(); //주황색
        Singleton.Instance.LoadDB_Deck_test(); // 갯수
        Singleton.Instance.makesql();
        UpdateText();
        CardSort(Singleton.Instance.DinoIndex.Length);
        Singleton.Instance.TestPrint();
    }
	
	// Update is called once per frame
	void Update ()
    {
        Singleton.instance.ChangeFonts(FindObjectsOfType<UILabel>());
    }

    void CardInstanciate(int DinoIndex)
    {
        GameObject DinoCard = Instantiate(CommonCard, transform.position, Quaternion.identity) as GameObject;
        DinoCard.transform.SetParent(CardGrid.transform);
        // DinoIndex must lie within the DinoSprites array.
        DinoCard.GetComponent<UI2DSprite>().sprite2D = DinoSprites[DinoIndex];
        // If no Info row matches DinoIndex, the list is empty and Info_list[0] throws.
        List<DB_Dino> Info_list = GetComponent<SimpleSQLManager>().Query<DB_Dino>("SELECT D.Name FROM Info D WHERE DinoIndex = ?",DinoIndex);

        DinoCard.name = Info_list[0].Name;
        // SetParent keeps the world scale by default, so the local scale is reset to 1 after
        // parenting.
        DinoCard.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    void CardSort(int count)
    {
        for(int i=0; i<count;i++)
             CardInstanciate(Singleton.Instance.DinoIndex[i]);
    }


    public void AddOpenslot()
    {
        Singleton.Instance.AddOpenslot(5);
        UpdateText();
    }
    public void UpdateText()
    {
        // Shows the count over the open slots, e.g. "12/20", with the count taken from the return
        // value of LoadDB_Deck_test.
        CardNumber.GetComponent<UILabel>().text = Singleton.Instance.LoadDB_Deck_test() + "/" + Singleton.Instance._DB_User.OpenSlot;
    }
}
