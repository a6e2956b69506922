/*
 * Moves the player dinosaur along x while the Game_Manager's InputDown flag is set, and shares
 * attack state with that manager through its AttackArea and AttackMode flags. Start reads the
 * manager's isMeatDino stage to pick a walking speed and, in stage 1, the Attack object. Touching
 * Enemy colliders, or Meat colliders in stage 2, sets AttackArea. Move uses that flag to limit
 * walking, and Attack uses it to choose between setting AttackMode and sending PlayMaker attack
 * events.
 */
using UnityEngine;
using DG.Tweening;

public class Character : MonoBehaviour
{
    public GameObject Manager;
    public GameObject Knight;
    public GameObject AttackObj;
    public float speed;
    /// <summary>
    /// Move sets this to its Direction argument only when a step is actually taken; it starts true.
    /// </summary>
    public bool DinoDirection;
    
    public AudioClip RoarSound;


    // Sound
    public AudioClip DinoWalk;


    PlayMakerFSM PlayMaker;
    private float walkingTimer = 0.0f;
    public Vector3 Dinoray;

	// Use this for initialization
	void Start () {

        Manager = GameObject.Find("Manager");
        // Other stages leave AttackObj as assigned in the inspector.
        if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1)
        {
            AttackObj = GameObject.Find("Attack"); 
        }
        DinoDirection = true;
        // Stages outside 1 to 4 keep the inspector speed.
        if(Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1
            || Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_2)
        {
            speed = 0.3f;
        }
        else if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_3)
        {
            speed = 0.5f;
        }
        else if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_4)
        {
            speed = 0.4f;
        }
        PlayMaker = GetComponent<PlayMakerFSM>();
	}
	
	// Update is called once per frame
	void Update () {

        if (Manager.GetComponent<Game_Manager>().InputDown == true)
        {
            // Facing is read from the sign of scale x, and Move(true) keeps it negative, so the
            // dinosaur keeps walking the way it already faces.
            if(transform.localScale.x < 0) //왼쪽
            {
                Move(true);
            }
            else if(transform.localScale.x >= 0) // 오른쪽
            {
                Move(false);
            }
  
        }
        EnemyDetect();
    }

    // 몬스터가 해당 지역에 있으면 몬스터의 OnTriggerEnter 함수 호출 
    void OnTriggerEnter(Collider col)
    {   
        if(col.tag == "Enemy")
        {
            Manager.GetComponent<Game_Manager>().AttackArea = true;
            // The button tint plays forward here and is reversed in OnTriggerExit; the arrows are
            // hidden here but not shown again on exit.
            Manager.GetComponent<Game_Manager>().AttackButton.GetComponentInChildren<TweenColor>(true).PlayForward();
            Manager.GetComponent<Game_Manager>().RightArrow.SetActive(false);
            Manager.GetComponent<Game_Manager>().LeftArrow.SetActive(false);

        }
        if (col.tag == "Meat" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_2)
        {
            Manager.GetComponent<Game_Manager>().AttackArea = true;    
        }
    }
    // 몬스터가 해당 지역에 있다가 벗어나면 몬스터의 OnTriggerExit 함수 호출
    void OnTriggerExit(Collider col)
    {
        
        if (col.tag == "Enemy")
        {
            Manager.GetComponent<Game_Manager>().AttackArea = false;     
            // 색 다시 원래대로 
            Manager.GetComponent<Game_Manager>().AttackButton.GetComponentInChildren<TweenColor>(true).PlayReverse();
        }
        if (col.tag == "Meat" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_2)
        {
            Manager.GetComponent<Game_Manager>().AttackArea = false;
        }
    }
    public void Move(bool Direction = true) // true : left , false : right
    {
        walkingTimer = 0.0f;
        // Per-frame distance, e.g. 0.3 * 0.016 s ≈ 0.0048 units at 60 fps; this local hides the
        // field.
        float speed = this.speed * Time.smoothDeltaTime;
        Vector3 tmp = this.transform.localScale;
    
        if (Direction == true)
        {
            
            // true makes scale x negative, while the translate below moves toward +x.
            tmp.x = -Mathf.Abs(tmp.x);
        }
        else
        {
           
            tmp.x = Mathf.Abs(tmp.x);
        }
        this.transform.localScale = tmp;
        // Inside an attack area the dinosaur may only step toward x = 0, that is toward +x when x
        // < 0 and toward -x when x > 0.
        if (Manager.GetComponent<Game_Manager>().AttackArea == false || (Manager.GetComponent<Game_Manager>().AttackArea == true && ((!Direction && this.transform.position.x > 0) || (Direction && this.transform.position.x < 0))))
        if ((Direction && this.transform.position.x <= Manager.GetComponent<Game_Manager>().RightBorder.transform.position.x-0.2f) || (!Direction && this.transform.position.x >= Manager.GetComponent<Game_Manager>().LeftBorder.transform.position.x+0.2f))
        {
            this.transform.Translate(Vector3.right * speed * (Direction ? 1 : -1), Space.World);
            if (Direction == true)
            {
                DinoDirection = true;
            }
            else
            {
                DinoDirection = false;
            }
            
        }
    }
    public void Attack()
    {
        // Inside an attack area only the manager's AttackMode flag is set; the animation and roar
        // happen only outside it.
        if (Manager.GetComponent<Game_Manager>().AttackArea == true)
        {
            Manager.GetComponent<Game_Manager>().AttackMode = true;

          
        }
        else
        {

            GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");
            GetComponent<Character>().roar();
            if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1
              || Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_2)
            {
                // Knight must be assigned in stages 1 and 2.
                Knight.GetComponent<PlayMakerFSM>().SendEvent("AttackEvent");

            }
            
        }

    }
    public void Guard()
    {
        GetComponent<PlayMakerFSM>().SendEvent("GuardEvent");
    }
    public void Eat()
    {
        GetComponent<PlayMakerFSM>().SendEvent("EatEvent");
        Debug.Log("Do Eat !");
    }
    public void roar()
    {
        GetComponent<AudioSource>().PlayOneShot(RoarSound);
    }
    /// <summary>
    /// Casts two 1-unit rays from the current position, toward +x and then -x, and returns true if
    /// either hits any collider; Dinoray keeps the origin used.
    /// </summary>
    public bool EnemyDetect()
    {
        Dinoray = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
        Ray ray = new Ray(Dinoray, Vector3.right);

        if (Physics.Raycast(ray.origin, ray.direction, 1.0f)) //가로로 레이저 발사 오른쪽
        {   
            return true;
        }

        if (Physics.Raycast(ray.origin, -ray.direction, 1.0f))
        {
            
            return true;
        }
        return false;

    }
}
