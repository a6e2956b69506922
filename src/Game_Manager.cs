/*
 * Runs one stage of a creature battle. Initialize builds the UI from a prefab and looks up its
 * widgets by name, loads the creature's info row from the database, and moves the stage out of
 * INTRO. It then places the first enemy on a random side. Stage progress is the integer
 * Stage_Number, which only NextStage and BeforeStage change. Update polls it and the shared flags
 * (AttackMode, AutoMode, AttackArea, enemyDetect) every frame. KillEnemy, FightScene, xFightScene
 * and AutoScene pass control between each other through those flags and the AutoStack counter. The
 * second kill starts ClearGame, which after its delays advances to CLEAR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Drives one stage: Stage_Number is a STAGESTATE value, INTRO, PLAY, then CLEAR for the facts
/// screen; Update acts on it every frame.
/// </summary>
public class Game_Manager : MonoBehaviour {
	public GameObject MainCamera;
	public GameObject UICamera;
    /// <summary>
    /// Compared against STAGE values (MEATDINO_1 to MEATDINO_4) to choose which enemy pair, fight
    /// script and extra Knight events this stage uses.
    /// </summary>
    public int isMeatDino=0;
	public GameObject[] clearEffect;
	public GameObject UIRootPrefab;
	/// <summary>
	/// This field and the hidden widget fields below are filled by Initialize through
	/// GameObject.Find, so they are null until Start has run.
	/// </summary>
	[HideInInspector]public GameObject UIRoot;
    [HideInInspector] public GameObject AttackButton;
    [HideInInspector] public GameObject MoveButton;
	[HideInInspector] public GameObject InfoButton;
    [HideInInspector] public GameObject LeftMoveButton;
    [HideInInspector] public GameObject RightMoveButton;
    [HideInInspector] public GameObject BodyInfo;
    [HideInInspector] public GameObject BodyHeight;
    [HideInInspector] public GameObject BodyWeight;
	[HideInInspector] public GameObject InfoNametext;
	[HideInInspector] public GameObject InfoAgetext;
	[HideInInspector] public GameObject InfoFeaturetext;

	[HideInInspector] public GameObject MenuButton;
	[HideInInspector] public GameObject Menu;



	[HideInInspector] public GameObject AutoButton;
	[HideInInspector] public GameObject AutoCancel;

	[HideInInspector] public GameObject LeftArrow;
	[HideInInspector] public GameObject RightArrow;
	
	[HideInInspector] public GameObject LeftBorder;
	[HideInInspector] public GameObject RightBorder;

	[HideInInspector] public GameObject AttackObj;


	[HideInInspector] public GameObject InfoBottomButton;
	[HideInInspector] public GameObject BlackScreen;
	[HideInInspector] public GameObject Info_Replay;
	[HideInInspector] public GameObject Info_List;
	/// <summary>
	/// Counts kills in KillEnemy; reaching 2 ends the stage.
	/// </summary>
	public int killEnemyCount=0;
	[HideInInspector] public GameObject PopUp;
    /// <summary>
    /// True when the live enemy is on the right. KillEnemy sets it to the side of the newly spawned
    /// enemy, not the killed one.
    /// </summary>
    public bool isAtiveEnemyRight=false;
    private float speed;
	/// <summary>
	/// Where Update places the creature on every CLEAR frame, next to the fixed
	/// clearCameraPosition.
	/// </summary>
	public Vector3 clearPosition;
	private Vector3 clearCameraPosition = new Vector3(0, 0, -3);
	public bool InputDown=false;
    public GameObject Dino;
    public GameObject enemy1;
    public GameObject enemy2;

    public GameObject flyEnemy1;
    public GameObject flyEnemy2;

	public GameObject Tree1;
	public GameObject Tree2;
	
    public GameObject waterEnemy1;
    public GameObject waterEnemy2;

    public AudioClip ClearSound;
	
	private SimpleSQL.SimpleSQLManager sql;
	/// <summary>
	/// Only NextStage and BeforeStage change this value after Initialize, keeping it between INTRO
	/// and CLEAR.
	/// </summary>
	private int Stage_Number=(int)STAGESTATE.INTRO;
	public int EnemyStack = 0;
	public DB_Dino _DB_Dino;
	//씬 체인지 방지
	bool SceneChange = false;
	/// <summary>
	/// Auto-play step read by AutoScene. 1 walks toward the enemy, 2 starts the fight, 3 starts the
	/// 2 s AutoDelay. 4 matches no branch, so auto-play idles until AutoDelay puts it back to 1.
	/// </summary>
	public int AutoStack;
    public bool AutoMode = false;
	/// <summary>
	/// Set together with AutoStack 2 so that the auto fight coroutine is started on only one frame.
	/// </summary>
	private bool FightAuto = false;
	/// <summary>
	/// True when the live enemy is on the left (the enemy1/Tree1/flyEnemy1/waterEnemy1 slot).
	/// AutoScene walks left while it is set and right otherwise.
	/// </summary>
	public bool enemyDetect = false;
	public bool eatMeat = false;
	public bool AttackMode = false;
	public bool AttackArea = false;
	void Start() {
		Initialize();
	}
	/// <summary>
	/// Sends the "Left Arrow Down" event to the creature's FSM, and for MEATDINO_1 and MEATDINO_2
	/// also to its Knight, so both animate together. MouseUp mirrors it with "Left Arrow Up".
	/// </summary>
	public void MouseDown()
	{
		InputDown = true;
        Dino.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Down");
        if (isMeatDino == (int)STAGE.MEATDINO_1 || isMeatDino == (int)STAGE.MEATDINO_2)
        {

            Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Down");
        }
	}
	public void MouseUp()
	{
		InputDown = false;
        Dino.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Up");
        if (isMeatDino == (int)STAGE.MEATDINO_1 || isMeatDino == (int)STAGE.MEATDINO_2)
        {

            Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Up");
        }
	}
    /// <summary>
    /// Hides the loading screen that Replay and GoList display before they load a scene.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        LoadingScreen.instance.Display = false;
    }
	/// <summary>
	/// Start calls this. It resets counters and flags, and it must build UIRoot before the Find
	/// calls, because the widgets they look up come from that prefab.
	/// </summary>
	public void Initialize()
	{
		AttackArea = false;
		AttackMode = false;
		AutoStack=1;
		killEnemyCount=0;
		speed = 0.3f;
		sql = GetComponent<SimpleSQL.SimpleSQLManager> ();
		EnemyStack = 0;
		Stage_Number = (int)STAGESTATE.INTRO;
		// UIRoot is attached to this object's parent and centred at local zero.
		UIRoot = Instantiate(UIRootPrefab) as GameObject;
		
		UIRoot.transform.parent = transform.parent;
		UIRoot.transform.localPosition = Vector3.zero;
		PopUp = GameObject.Find("PopUp");
		
		AttackButton = GameObject.Find("AttackButton");
		MoveButton = GameObject.Find ("MoveButton");
		MenuButton = GameObject.Find("MenuButton");
        LeftMoveButton=MoveButton.transform.GetChild(1).gameObject;
        RightMoveButton=MoveButton.transform.GetChild(0).gameObject;
		AutoCancel =GameObject.Find("AutoCancel");
		AutoButton =GameObject.Find("AutoButton");
        RightArrow=GameObject.Find("EnemyArrow").transform.GetChild(0).gameObject;
        LeftArrow=GameObject.Find("EnemyArrow").transform.GetChild(1).gameObject;
        RightBorder=GameObject.Find("Borders").transform.GetChild(1).gameObject;
        LeftBorder=GameObject.Find("Borders").transform.GetChild(0).gameObject;
		AttackObj= GameObject.Find("Attack");
        InfoAgetext=GameObject.Find("InfoAgeText");
		InfoFeaturetext=GameObject.Find("InfoFeatureText");
        InfoNametext=GameObject.Find("InfoNameText");
        BodyWeight=GameObject.Find("WeightText");
       	BodyHeight=GameObject.Find("HeightText");

		InfoButton=GameObject.Find("InfoBottom");
        BodyInfo=GameObject.Find("Info");
		Menu=GameObject.Find("Menu");
		InfoBottomButton = GameObject.Find ("InfoBottom");
		BlackScreen = GameObject.Find ("black");

		// PopUp is found first and hidden afterwards, because GameObject.Find only returns active
		// objects.
		PopUp.SetActive(false);
		SetInfo();
		// IntroAnimation goes straight into IntroFinish, which advances the stage from INTRO to
		// PLAY, so Update's INTRO branch normally never runs.
		IntroAnimation();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


	}
	/// <summary>
	/// Looks up the Info row whose Name equals Singleton.instance.dinoSceneName and copies its
	/// first row field by field into a new _DB_Dino. At least one row must match, or indexing [0]
	/// throws.
	/// </summary>
	public void LoadDB_Dino_test()
	{
		List<DB_Dino> Info_list = sql.Query<DB_Dino> ("SELECT P.DinoIndex, P.Name, P.Age, P.Feature, P.Height, P.Weight FROM Info P WHERE Name = ?", Singleton.instance.dinoSceneName);
        Debug.Log("Singleton.instance.dinoSceneName"+Singleton.instance.dinoSceneName);
		_DB_Dino = new DB_Dino ();
		_DB_Dino.DinoIndex = Info_list [0].DinoIndex;
        _DB_Dino.Name = Info_list[0].Name;
        _DB_Dino.Age = Info_list[0].Age;
        _DB_Dino.Feature = Info_list[0].Feature;
        _DB_Dino.Height = Info_list[0].Height;
        _DB_Dino.Weight = Info_list[0].Weight;
        Debug.Log("Name =" + Info_list[0].Name);
        Debug.Log("Feature ="+ Info_list[0].Feature);
        
	}	


	/// <summary>
	/// Coroutine started by the second kill. After 0.7 s it spawns the clear banner for the system
	/// language: Korean 0, Japanese 2, any Chinese 3, everything else 1. After 1.5 s more it moves
	/// the stage from PLAY to CLEAR.
	/// </summary>
	public IEnumerator ClearGame()
	{
		yield return new WaitForSeconds (0.7f);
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
		// Placed one unit in front of the UI camera along z, so the banner sits in that camera's
		// view.
		Instantiate(clearEffect[index], UICamera.transform.position + new Vector3(0, 0, 1), Quaternion.identity);
		yield return new WaitForSeconds(1.5f);
		NextStage ();
	


		List<DB_Dino> _list = sql.Query<DB_Dino>("SELECT P.DinoIndex, P.Name, P.Age, P.Feature, P.Height, P.Weight FROM Info P WHERE Name = ?", Singleton.instance.dinoSceneName);
	}
    /// <summary>
    /// isRight tells which side's enemy died. The other side's enemy of this stage's type is
    /// spawned and its arrow shown. Example: kill 1 on the right sets count 1, activates the left
    /// slot and shows only the left arrow. Kill 2 from either side starts ClearGame instead.
    /// </summary>
    public void KillEnemy(bool isRight)
    {
		killEnemyCount++;
		// On the clear path no new enemy is spawned. Both arrows are hidden and the info labels
		// are reloaded for the facts screen.
		if(killEnemyCount>=2){
            if (isMeatDino == (int)STAGE.MEATDINO_1 || isMeatDino == (int)STAGE.MEATDINO_2)
            {
                Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("KnightClear");
            }
			StartCoroutine(ClearGame());
			Control_Arrow(4);
			SetInfo();
		}
        else if (isRight)
        {
			// The next enemy goes on the left, so enemyDetect is set and Control_Arrow(3) shows
			// only the left arrow.
			enemyDetect = true;
            isAtiveEnemyRight = false;
			Control_Arrow(3);
            if (isMeatDino == (int)STAGE.MEATDINO_1)
            {
                enemy1.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_2)
            {

                Tree1.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_3)
            {

                flyEnemy1.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_4)
            {

                waterEnemy1.SetActive(true);
            }

        }
        else if (!isRight)
        {
			// Mirror of the right-side case: the next enemy goes on the right, and
			// Control_Arrow(2) shows only the right arrow.
			enemyDetect = false;
            isAtiveEnemyRight = true;
			Control_Arrow(2);
            if (isMeatDino == (int)STAGE.MEATDINO_1)
            {
                enemy2.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_2)
            {

                Tree2.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_3)
            {

                flyEnemy2.SetActive(true);
            }
            else if (isMeatDino == (int)STAGE.MEATDINO_4)
            {

                waterEnemy2.SetActive(true);
            }


        }
    }
	/// <summary>
	/// Advances INTRO to PLAY, plays the slide-in tweens of the control buttons, and shows the UI.
	/// It then spawns the first enemy and shows the arrow pointing to its side.
	/// </summary>
	private void IntroFinish()
	{
		NextStage();
		MoveButton.GetComponent<TweenPosition>().PlayForward();
		AutoButton.GetComponent<TweenPosition>().PlayForward();
		AutoCancel.GetComponent<TweenPosition>().PlayForward();
		MenuButton.GetComponent<TweenPosition>().PlayForward();
		AttackButton.GetComponent<TweenPosition>().PlayForward();
		AutoCancel.SetActive(false);
		UIRoot.SetActive (true);
		AttackButton.SetActive(true);
		MoveButton.SetActive(true);
        // InstantiateEnemy returns true when it placed the enemy on the right.
        isAtiveEnemyRight=InstantiateEnemy();
        if (isAtiveEnemyRight == true)
        {
            RightArrow.SetActive(true);
        }
        else
        {
            LeftArrow.SetActive(true);
        }
	}
	/// <summary>
	/// Steps the stage forward, stopping at CLEAR. Example: INTRO, then PLAY after IntroFinish,
	/// then CLEAR after ClearGame. Further calls leave it at CLEAR.
	/// </summary>
	public void NextStage()
	{
		if (Stage_Number < (int)STAGESTATE.CLEAR)
		{
			Stage_Number++;
			
		}
		
		Debug.Log("스테이지 번호는 :=" + Stage_Number);
	}
	/// <summary>
	/// Steps back, stopping at INTRO.
	/// </summary>
	public void BeforeStage()
	{
		if(Stage_Number>(int)STAGESTATE.INTRO){
			Stage_Number--;
		}
			Debug.Log("스테이지 번호는 :=" + Stage_Number);
	}
	/// <summary>
	/// The camera follows the creature's x only while the creature is more than one unit inside
	/// both borders, so the view stops at the level edges. The camera keeps its own y and is pinned
	/// at z -3. Example: with the left border at -10, a creature at x -9.5 fails -10.5 &gt; -10, so
	/// the camera stays put.
	/// </summary>
	public void CameraMove(){
		if(Dino.transform.position.x-1 > LeftBorder.transform.position.x){
			if(Dino.transform.position.x+1 < RightBorder.transform.position.x){
				Vector3 newMainCameraPosition = MainCamera.transform.position;
				Vector3 newDinoPosition = Dino.transform.position;
				newDinoPosition.y = newMainCameraPosition.y; 
				newDinoPosition.z = -3.0f;
				MainCamera.transform.position = newDinoPosition;
			}
		}
	}
    public void LeftMove()
    {
        Dino.GetComponent<Character>().Move(false);
    }
    public void RightMove()
    {
        Dino.GetComponent<Character>().Move(true);
    }
    public void Stand()
    {
       
    }
   /// <summary>
   /// Random.Range with int bounds excludes the upper bound, so randomNumber is 1 or 2 with equal
   /// chance. A 1 activates the stage's left-slot enemy and returns false. A 2 activates the
   /// right-slot enemy and returns true. The return value feeds isAtiveEnemyRight.
   /// </summary>
   public bool InstantiateEnemy()
    {
        int randomNumber = Random.Range(1,3);

			if(randomNumber == 1){
				enemyDetect = true;
		        if(isMeatDino==(int)STAGE.MEATDINO_1)
		        {
		            
		            enemy1.SetActive(true);
		            enemy1.transform.GetChild(1).GetComponent<PlayMakerFSM>().enabled = true;
		            return false;
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_2)
		        {
		            
					Tree1.SetActive(true);

					return false;
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_3)
		        {
		            
		            flyEnemy1.SetActive(true);
		         	return false;  
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_4)
		        {
		           
		            waterEnemy1.SetActive(true);
		            return false;
		        }
				return false;
		    }
		    else if(randomNumber==2){
				enemyDetect = false;
		        if(isMeatDino==(int)STAGE.MEATDINO_1)
		        {
		            enemy2.SetActive(true);
		            // The child's FSM is switched on, off, and on again, so it ends enabled.
		            enemy2.transform.GetChild(1).GetComponent<PlayMakerFSM>().enabled =true;
		            enemy2.transform.GetChild(1).GetComponent<PlayMakerFSM>().enabled =false;
		            enemy2.transform.GetChild(1).GetComponent<PlayMakerFSM>().enabled =true;
		            return true;
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_2)
		        {
		            
		        	Tree2.SetActive(true);
		        	return true;
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_3)
		        {
		           
		           flyEnemy2.SetActive(true);
		           return true;
		        }
		        else if(isMeatDino==(int)STAGE.MEATDINO_4)
		        {
		            
		            waterEnemy2.SetActive(true);
		            return true;
		        }
		        return true;
		    }
		    return true;
    }
	
	/// <summary>
	/// Reloads the DB row, then writes localized captions into the info labels. Name, age and
	/// feature go through Localization.Get as keys. Height and weight are printed as stored numbers
	/// with m and kg appended.
	/// </summary>
	public void SetInfo(){//UI
		LoadDB_Dino_test();
		InfoNametext.GetComponent<UILabel>().text =Localization.Get("UI_TitleName")+" : "+Localization.Get(_DB_Dino.Name);
		InfoAgetext.GetComponent<UILabel>().text =Localization.Get("UI_Period")+" : "+Localization.Get(_DB_Dino.Age);
		InfoFeaturetext.GetComponent<UILabel>().text =Localization.Get("UI_Feature")+" : "+Localization.Get(_DB_Dino.Feature);
		BodyHeight.GetComponent<UILabel>().text =  Localization.Get("UI_Height")+" : "+ _DB_Dino.Height+" m ";
		BodyWeight.GetComponent<UILabel>().text =  Localization.Get("UI_Weight")+" : "+_DB_Dino.Weight +" kg ";
		
	}
	
	public void ConfPopUp()//info창 ok버튼번
	{
		PopUp.SetActive (false);
	}
	/// <summary>
	/// Time.timeScale 0 freezes scaled time, including the WaitForSeconds in this class's
	/// coroutines, while the dark overlay and menu slide in. UIRoot's child at index 1 is hidden
	/// until Resume shows it again.
	/// </summary>
	public void StopButton()
	{
		Time.timeScale = 0;
		BlackScreen.GetComponent<TweenAlpha> ().PlayForward ();
		Menu.GetComponent<TweenPosition>().PlayForward();
		UIRoot.transform.GetChild(1).gameObject.SetActive(false);
	}
	/// <summary>
	/// Undoes StopButton step by step: time scale back to 1, tweens reversed, and UIRoot's child 1
	/// shown.
	/// </summary>
	public void Resume()
	{
		Time.timeScale = 1;
		BlackScreen.GetComponent<TweenAlpha> ().PlayReverse();
		Menu.GetComponent<TweenPosition>().PlayReverse();
		UIRoot.transform.GetChild(1).gameObject.SetActive(true);
	}

	/// <summary>
	/// The SceneChange flag lets only the first press load a scene, even if the button fires again
	/// before the load finishes.
	/// </summary>
	public void DeckOpen()
	{
		if (SceneChange == false) {
			
			SceneChange = true;
			// Time.timeScale is global and survives a scene load, so it is reset here in case the
			// menu was opened from the paused state.
			Time.timeScale = 1;
			Application.LoadLevel ("page");
			
			
		}
	}
	public void intro()
	{
		if (SceneChange == false) {
			
			SceneChange = true;
			Time.timeScale = 1;
			Application.LoadLevel ("Intro");
			
			
		}
	}

	public void IntroAnimation()
	{
		UIRoot.SetActive (false);
		IntroFinish();
	}
	
	public IEnumerator AutoAttack()
	{
		
		yield return new WaitForSeconds(1.0f);
	}
	/// <summary>
	/// Started from AutoScene's step 3. It re-arms auto-play by setting AutoStack back to 1 after 2
	/// s of scaled time.
	/// </summary>
	public IEnumerator AutoDelay()
	{
		yield return new WaitForSeconds(2.0f);
        AutoStack = 1;
	}
    /// <summary>
    /// Polls the stage every frame. PLAY keeps the info panel retracted, follows the creature with
    /// the camera, and starts a fight when AttackMode is set. CLEAR re-applies the facts-screen
    /// layout on every frame.
    /// </summary>
    void Update()
	{
		
			if (Stage_Number == (int)STAGESTATE.INTRO)
            {
				UIRoot.SetActive (false);
				IntroFinish();
			}
            else if (Stage_Number == (int)STAGESTATE.PLAY)
            {
		        // Reverse tweens are replayed each frame so the info panel stays hidden during
		        // play.
		        InfoButton.GetComponent<TweenPosition>().PlayReverse();
		        BodyInfo.GetComponent<TweenPosition>().PlayReverse();
		        CameraMove();
		        // FightScene clears AttackMode on its first step, so one request starts only one
		        // fight coroutine.
		        if(AttackMode){
		        	UIRoot.SetActive(false);
					StartCoroutine(FightScene());
		        }
		        if(AutoMode){

					AutoScene();
                    	}
                   
			}
            else if (Stage_Number == (int)STAGESTATE.CLEAR)
            {
                // Control buttons are hidden, the creature faces right at clearPosition, and the
                // camera sits at clearCameraPosition.
                UIRoot.SetActive(true);
                AutoButton.SetActive(false);
				AutoCancel.SetActive(false);
                AttackButton.SetActive(false);
                MoveButton.SetActive(false);
                MenuButton.SetActive(false);
                Dino.GetComponent<Character>().DinoDirection=true;
                Dino.transform.position = clearPosition;
				MainCamera.transform.position = clearCameraPosition;
                // A negative x scale mirrors the sprite. Its absolute value is written back so the
                // creature faces right, for example -1.5 becomes 1.5.
                if (Dino.transform.localScale.x < 0)
                {
                    Vector3 dinoScale = Dino.transform.localScale;
                    dinoScale.x = Mathf.Abs(dinoScale.x);
                    Dino.transform.localScale = dinoScale;
                }

                InfoButton.GetComponent<TweenPosition>().PlayForward();
                BodyInfo.GetComponent<TweenPosition>().PlayForward();

                InfoBottomButton.GetComponent<TweenPosition>().PlayForward();
                InfoNametext.transform.parent.GetComponent<TweenPosition>().PlayForward();
            }
		}
	
	/// <summary>
	/// Arrow visibility by code: 1 shows both, 2 right only, 3 left only, 4 neither. Any other
	/// value changes nothing.
	/// </summary>
	public void Control_Arrow(int menu){
		if(menu==1){
			LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
			}
			else if(menu==2){
			LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
			}
			else if(menu==3){
			LeftArrow.SetActive(true);
            RightArrow.SetActive(false);}
			else if(menu==4){
			LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
		}
	}
	/// <summary>
	/// Called by Update every frame in auto mode. Step 1 holds the move input and walks toward the
	/// live enemy's side. Entering AttackArea before eatMeat is set moves it to step 2, which
	/// releases input and starts FightScene once. xFightScene then sets step 3, which starts
	/// AutoDelay and parks at 4.
	/// </summary>
	public void AutoScene()
	{

		if(AutoStack == 1 ){
			// With two kills already counted, AutoStack becomes 4. The rest of this step still
			// runs on this frame.
			if(killEnemyCount >=2){
				AutoStack = 4;
			}
			// The "Left Arrow Down" event is sent on every step-1 frame, as a held press in
			// MouseDown would send it.
			Dino.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Down");
			if (isMeatDino == (int)STAGE.MEATDINO_1 || isMeatDino == (int)STAGE.MEATDINO_2)
			{
				
				Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("Left Arrow Down");
			}
			if(enemyDetect){
				LeftMove();
			}
			else{
				RightMove();
			}
			// eatMeat becomes true when the auto fight starts, and while it stays true this check
			// cannot start another one.
			if(AttackArea&&(eatMeat==false)){
				AutoStack = 2;
				FightAuto = true;
			}
		}
		else if(AutoStack==2){
			if(FightAuto){
				MouseUp();
				eatMeat = true;
				FightAuto = false;
				StartCoroutine(FightScene());
			}

		}

		else if(AutoStack==3){
			// Parks at 4 so AutoDelay is started once. It sets the step back to 1 after its delay.
			AutoStack = 4;
			StartCoroutine(AutoDelay());
		}
	}
		/// <summary>
		/// Plays the scripted fight for this stage. AttackMode is cleared first, so Update does not
		/// restart it next frame. For MEATDINO_1 and MEATDINO_3 it runs three 3.3 s phases:
		/// creature attacks, enemy attacks, creature attacks. After about 9.9 s it starts the
		/// enemy's death coroutine. MEATDINO_2 attacks and waits 3 s. MEATDINO_4 only attacks.
		/// </summary>
		public IEnumerator FightScene()
		{
			AttackMode=false;
			
			GameObject Enemy_Object;
			if(isMeatDino==(int)STAGE.MEATDINO_1)
			{
				// The enemy is picked by the creature's position: x at or left of 0 means the
				// left-slot enemy1, otherwise enemy2.
				if(Dino.transform.position.x<=0) Enemy_Object = enemy1; else Enemy_Object = enemy2;
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM> ().SendEvent ("EnemyGuard");
				// WaitForSeconds uses scaled time, so pausing through StopButton stretches these
				// phases.
				yield return new WaitForSeconds(3.3f);
				Dino.GetComponent<PlayMakerFSM>().SendEvent("GuardEvent");
				Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("GuardEvent");
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM> ().SendEvent ("EnemyAttack");
				Enemy_Object.transform.GetChild (1).GetComponent<Enemy> ().enemyAttackRoar ();
				yield return new WaitForSeconds(3.3f);
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM> ().SendEvent ("EnemyGuard");
				yield return new WaitForSeconds(3.3f);
				Enemy_Object.transform.GetChild (1).GetComponent<Enemy> ().enemyDeadRoar ();
				StartCoroutine(Enemy_Object.transform.GetChild (1).GetComponent<Enemy> ().Dead());

			}
			else if (isMeatDino == (int)STAGE.MEATDINO_2)
			{
				
				
				// This branch sends no events to an enemy object and starts no death coroutine.
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().Knight.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
				yield return new WaitForSeconds(3f);
				
				
			}
			else if (isMeatDino == (int)STAGE.MEATDINO_3)
			{
				
				if(Dino.transform.position.x<=0) Enemy_Object = flyEnemy1; else Enemy_Object = flyEnemy2;
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM>().SendEvent("EnemyGuard");
				yield return new WaitForSeconds(3.3f);
				Dino.GetComponent<PlayMakerFSM>().SendEvent("GuardEvent");
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM>().SendEvent("EnemyAttack");
				Enemy_Object.transform.GetChild (1).GetComponent<Enemy>().enemyAttackRoar();
				yield return new WaitForSeconds(3.3f);
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
				Enemy_Object.transform.GetChild (1).GetComponent<PlayMakerFSM>().SendEvent("EnemyGuard");
				yield return new WaitForSeconds(3.3f);
				Enemy_Object.transform.GetChild (1).GetComponent<Enemy>().enemyDeadRoar();
				StartCoroutine(Enemy_Object.transform.GetChild (1).GetComponent<Enemy>().FlyEnemyDead());
			}
			else if (isMeatDino == (int)STAGE.MEATDINO_4)
			{
				
				
				// This branch has no wait, so the coroutine ends in the same frame.
				Dino.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
				Dino.GetComponent<Character>().roar();
			}
		}
		/// <summary>
		/// Ends a fight and resets AttackArea and AttackMode. The UI comes back only in manual
		/// play; in auto mode AutoStack moves to 3 so AutoScene starts its delay.
		/// </summary>
		public void xFightScene()
		{
			if(AutoMode==false)UIRoot.SetActive(true);
			AttackArea=false;
			AttackMode=false;
			// The true argument lets GetComponentInChildren find the tween even on an inactive
			// child.
			AttackButton.GetComponentInChildren<TweenColor>(true).PlayReverse();
			if(AutoMode){AutoStack = 3;}
			
		}
		/// <summary>
		/// Enters auto mode at step 1 and swaps the manual buttons for the cancel button.
		/// </summary>
		public void Auto()
		{
			AutoStack=1;
			AttackButton.SetActive(false);
			MoveButton.SetActive(false);
			AutoMode=true;
			AutoCancel.SetActive(true);
			AutoButton.SetActive(false);
			
		}
		/// <summary>
		/// Leaves auto mode and restores the manual buttons. AutoStack is reset to 1 so the next
		/// Auto starts from walking.
		/// </summary>
		public void xAuto()
		{
			AttackButton.SetActive(true);
			MoveButton.SetActive(true);
			AutoButton.SetActive(true);
			AutoCancel.SetActive(false);
			
			AutoMode=false;
			AutoStack=1;
			
		}
		/// <summary>
		/// Shows the loading screen and loads build index 3 once. OnLevelWasLoaded in the loaded
		/// scene's manager hides it again. GoList does the same with build index 1.
		/// </summary>
		public void Replay()
		{
			if(SceneChange==false)
			{
				
				SceneChange=true;
				LoadingScreen.instance.Display = true;
            	Application.LoadLevel (3);
                
				
			}
		}
		public void GoList()
		{
			if(SceneChange==false)
			{
			
				SceneChange=true;
				LoadingScreen.instance.Display = true;
            	Application.LoadLevel (1);
                
				
				
			}
		}
		public void GoNextDino()
		{
			
			
		}


        
}
