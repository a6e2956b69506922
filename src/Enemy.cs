/*
 * Drives an enemy's hit points and death sequences, branching on the Game_Manager's isMeatDino
 * stage. In stages 1 and 3 an Attack collider drains an EnergyBar found among the parent's
 * children, three points per contact. In stages 2 and 4 the first Attack contact instead starts a
 * falling coroutine that runs once. The death coroutines chain DOTween and NGUI tweens on timed
 * waits, switch numbered siblings under the same parent, and end by deactivating this object, so
 * the parent's child order must match these indices.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Enemy : MonoBehaviour
{
    public GameObject Manager;
    /// <summary>
    /// Guards OnTriggerStay so the fall coroutine starts only once; it is never reset, so each
    /// enemy falls at most once.
    /// </summary>
    bool isFall;
    public GameObject treeEffect;
    
    //Sound
    public AudioClip enemyRoarSound;
    public AudioClip enemyDeadSound;

    // Energy Bar
    public GameObject healthBarPrefab;
    

	// Use this for initialization
	void Start ()
    {
        Manager = GameObject.Find("Manager");

        if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1)
        {
            // Stage 1 takes the bar from the first child of sibling 3, and stage 3 from sibling 4;
            // other stages keep the inspector value, which reduce_HP needs.
            healthBarPrefab = transform.parent.GetChild(3).GetChild(0).gameObject;
            
        }
        else if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_3)
        {
            healthBarPrefab = transform.parent.GetChild(4).GetChild(0).gameObject;
        }
       
    }
	
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1)
        {
            // Moves the hit object, sibling 2, to the position of this enemy's child 0/1 at a
            // fixed z and shows it.
            Vector3 tmp = this.transform.GetChild(0).GetChild(1).position;
            tmp.z = -2.608f;
            transform.parent.GetChild(2).transform.position = tmp;
            transform.parent.GetChild(2).gameObject.SetActive(true);
            // Two points on entry plus one in OnTriggerExit make three per Attack contact.
            reduce_HP();
            reduce_HP();
          
        }
        else if (col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_3)
        {
            reduce_HP();
            reduce_HP();

        }
       
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1)
        {
            transform.parent.GetChild(2).gameObject.SetActive(false);
            reduce_HP();
        }
        else if (col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_3)
        {
            reduce_HP();
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (!isFall && col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_2)
        {
            // OnTriggerStay repeats every physics step while the colliders overlap; isFall limits
            // this to one coroutine.
            StartCoroutine(Fall(col));
            isFall = true;
        }
        else if (!isFall && col.tag == "Attack" && Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_4)
        { 
            // 물에 빠질때 ...
            // texture 가 울퉁불퉁한 경우도 있는데, 그때는 물위에 살짝 떨어져있는느낌이 남.
            StartCoroutine(WaterEnemyDead(col));
            isFall = true;
        }
    }
    
    public void reduce_HP()
    {
        
        // Lowers the bar by one, with no clamp or death check here.
        healthBarPrefab.GetComponent<EnergyBar>().valueCurrent -= 1;
    }
    // 몬스터 기본 울음소리
    public void enemyAttackRoar()
    {
        GetComponent<AudioSource>().PlayOneShot(enemyRoarSound);
    }
    
    // 몬스터 죽었을 때 울음소리
    public void enemyDeadRoar()
    {
        GetComponent<AudioSource>().PlayOneShot(enemyDeadSound);
    }

    /********************EnemyDead - Meat Dino 1 ************/
    public IEnumerator Dead()
    {
       

        // The 2-second wait matches the shake duration, so the siblings switch after the shake
        // ends.
        this.gameObject.transform.DOShakePosition(2f, 0.1f, 10, 10);
        yield return new WaitForSeconds(2.0f);
        transform.parent.GetChild(3).gameObject.SetActive(false);
        transform.parent.GetChild(4).gameObject.SetActive(true);
        if (Manager.GetComponent<Game_Manager>().isMeatDino == (int)STAGE.MEATDINO_1)
        {
            transform.parent.GetChild(0).gameObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    // 물에 빠질 때
    public IEnumerator WaterEnemyDead(Collider col)
    {
        // Timeline: position tween at 0 s, rotation at 0.3 s, shake at 0.8 s, sibling 3 shown at
        // 1.3 s, and sibling 2, deactivation and sibling 1 at 2.8 s.
        this.gameObject.GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(0.3f);
        this.gameObject.GetComponent<TweenRotation>().PlayForward();
        yield return new WaitForSeconds(0.5f);
        this.gameObject.transform.DOShakePosition(2f, 0.1f, 10, 10);
        yield return new WaitForSeconds(0.5f);
        transform.parent.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        transform.parent.GetChild(2).gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        transform.parent.GetChild(1).gameObject.SetActive(true);
     
    }
    
    /********************EnemyDead - Meat Dino 3 ************/
    public IEnumerator FlyEnemyDead()
    {
        // Sibling 4 holds the stage-3 health bar set up in Start, so it is hidden first.
        transform.parent.GetChild(4).gameObject.SetActive(false);
        this.gameObject.transform.DOShakePosition(2f, 0.1f, 10, 10);
        yield return new WaitForSeconds(1.0f);
        // Drops to local y -1.5 during the second half of the shake, after which sibling 2's
        // collider is enabled.
        this.gameObject.transform.DOLocalMoveY(-1.5f, 1.0f);
        yield return new WaitForSeconds(1.0f);
        transform.parent.GetChild(2).GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
    }

    /********************EnemyDead - Meat Dino 4 ************/
    public IEnumerator FlyEnemyAway()
    {
        GetComponent<PlayMakerFSM>().SendEvent("EnemyAway");
        transform.parent.GetChild(4).gameObject.SetActive(false);
        // Drifts to local x 2 over 2 s while shaking for the same time, then deactivates.
        this.gameObject.transform.DOLocalMoveX(2f, 2);
        this.gameObject.transform.DOShakePosition(2f, 0.1f, 1, 10);
        yield return new WaitForSeconds(2.0f);
        this.gameObject.SetActive(false);

    }
    public IEnumerator Fall(Collider col)
    {
        transform.parent.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        this.gameObject.GetComponent<TweenRotation>().PlayForward();
        yield return new WaitForSeconds(0.5f);

        // Sibling 1 shakes and sinks to world y -0.4 after this object's rotation tween has
        // started; its collider is enabled 2 s later, 2.8 s after the start.
        transform.parent.GetChild(1).gameObject.transform.DOShakeRotation(0.5f,90,10,90);
        transform.parent.GetChild(1).gameObject.transform.DOMoveY(-0.4f,0.52f);

        yield return new WaitForSeconds(2f);
        transform.parent.GetChild(1).GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
    }

	
}
