using UnityEngine;
using SimpleSQL;
using UnityEngine.SceneManagement;

public class DeckObject_sort : MonoBehaviour
{
    string tmpDeleteName;
    string Deletename;
    public GameObject DeckManager;

	// Use this for initialization
	void Start ()
    {
        DeckManager = GameObject.Find("DeckManager");

    }
	
	// Update is called once per frame
	void Update ()
    {

	
	}
    
    void OnTriggerStay(Collider col)
    {
        Debug.Log("enter");
        Debug.Log(this.name);
        
        // This removes only this component, not the card, so the log runs for one stay callback.
        Destroy(this);


    }
   
}
