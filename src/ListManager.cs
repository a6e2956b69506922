/*
 * Scrolls a list while a left or right button is held: the handlers set a direction flag and
 * Update moves the scroll bar at moveSpeed per second, hiding the arrow at whichever end is
 * reached.
 */
using UnityEngine;

public class ListManager : MonoBehaviour {
	private UIScrollBar scrollBar;
	private GameObject leftButton;
	private GameObject rightButton;
	private bool isRightMove=false;
	private bool isLeftMove=false;
	private float moveSpeed = 0.2f;
	bool SceneChange = false;
	// Use this for initialization
	void Start () {
		scrollBar = GameObject.Find("ScrollBar").GetComponent<UIScrollBar>();
		leftButton = GameObject.Find("LeftButton");
		rightButton = GameObject.Find("RightButton");
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		Singleton.MakeInstance ();
		Singleton.instance.ChangeFonts (FindObjectsOfType<UILabel> ());
	}
	
	// Update is called once per frame
	void Update () {
		// Only exact values 0 and 1 hide an arrow. At 0.2 per second, a held button crosses the
		// full 0 to 1 range in 5 s.
		if (scrollBar.value == 0) {
			leftButton.SetActive(false);
			} else if (scrollBar.value == 1) {
			rightButton.SetActive(false);
			} else {
			leftButton.SetActive(true);
			rightButton.SetActive(true);
		}
		
		if(isRightMove){
		    scrollBar.value +=Time.deltaTime*moveSpeed;
		}
		else if(isLeftMove)
		{
		    scrollBar.value -=Time.deltaTime*moveSpeed;
		}
	}
	public void GoTitle()
	{
		if (SceneChange == false) {
			
			SceneChange = true;
			Application.LoadLevel (0);
		}
	}
	
	public void RinghtButtonDown()
	{
		isLeftMove = false;
		isRightMove=true;
    
	}
	
	public void LeftButtonDown()
	{
		isRightMove = false;
		isLeftMove=true;
		
	}
	public void ButtonUp()
	{
		isRightMove = false;
		isLeftMove=false;
		
	}
}
