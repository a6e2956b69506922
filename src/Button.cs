using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject DeckManager;
	// Use this for initialization
	void Start () {
		// Found by name, so the scene object must be called exactly "DeckManager".
		DeckManager = GameObject.Find("DeckManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

 
    public void Mouse_Press()
    {
        // The pressed and released positions are stored as a pair on the Sorting component.
        DeckManager.GetComponent<Sorting>().NowPosition = this.transform.position;
        Debug.Log(DeckManager.GetComponent<Sorting>().NowPosition);
    }
    // Release the Mouse over Object
    public void Mouse_Release()
    {
        DeckManager.GetComponent<Sorting>().releasePosition = this.transform.position;
      
    }
}
