/*
 * When any collider enters this object's trigger, its name goes to Singleton.DeleteBook, the deck
 * count label is refreshed, and the object is destroyed.
 */
using UnityEngine;
using SimpleSQL;
using UnityEngine.SceneManagement;

public class DinoDelete : MonoBehaviour
{
    string tmpDeleteName;
    string Deletename;
    public GameObject DeckManager;

	// Use this for initialization
	void Start ()
    {
        DeckManager = GameObject.Find("DeckManager");

    }


    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Dino Delete Method is called" + this.name);
        Deletename = this.name;
        Debug.Log("Delete Target Dino Name is = : " + Deletename);
        // The GameObject name is the only key passed for deletion.
        Singleton.Instance.DeleteBook(Deletename);
        DeckManager.GetComponent<DeckManager>().UpdateText();
        //추가 : 15/12/25 object는 delete 처리
        Destroy(this.gameObject);
    }
}
