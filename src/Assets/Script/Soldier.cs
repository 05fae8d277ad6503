/*
 * Base behaviour shared by every unit. Awake schedules three repeating jobs: OnEnter2D raycasts
 * ahead for a stop line, CheckAttack fills colliders with units inside a box in front, and
 * PlayShot drives the gunfire sound. Each physics step, FixedUpdate moves the unit, lets attack()
 * pick a live enemy from the last scan and lets Shot deal damage on a cooldown. Picking and
 * shooting are linked by CanAttack, which a delayed ShotEnemy call sets; once the Die animator
 * flag is set, FixedUpdate skips all of this.
 */
using UnityEngine;

public abstract class Soldier : MonoBehaviour
{
    public bool Die
    {
        get { return animator.GetBool("Die"); }
        set { animator.SetBool("Die", value); }
    }

    public bool Stop
    {
        get { return stop; }
        set
        {
            stop = value;
            // Stopping widens the scan box by 3 by 1 only while it still has its original size, so
            // repeated Stop = true calls do not keep growing it; clearing Stop restores
            // oldBoxsize.
            if (value && Boxsize == oldBoxsize)
            {
                Boxsize += new Vector2(3, 1);
            }
            else if (!value)
            {
                Boxsize = oldBoxsize;
            }
            // The box sits in front of the unit with its near edge at the unit's x, on the facing
            // side; at x = 2 with width 4 facing right, the center is 4 and the box spans 2 to 6.
            if (transform.localScale.x > 0)
            { Boxcenter = new Vector2(transform.position.x + Boxsize.x / 2, transform.position.y); }
            else
            { Boxcenter = new Vector2(transform.position.x - Boxsize.x / 2, transform.position.y); }
        }
    }

    public float Hp
    {
        get { return hp; }
        set
        {
            // A write is accepted only while the current hp is within 0 to MaxHp; the new value is
            // not clamped, so hp can drop below 0, after which later writes are ignored.
            if (hp >= 0 && hp <= MaxHp)
                hp = value;
        }
    }
    public bool Walk
    {
        get { return animator.GetBool("Walk"); }
        set { animator.SetBool("Walk", value); }
    }

    public bool Attack
    {
        set { animator.SetTrigger("Attack"); }
    }

    public Animator animator;
    public BoxCollider2D box;
    public GameObject gun;
    public LayerMask mask;

    public LayerMask EnemyMask;
    public Transform startPoint;
    public bool attackMode;

    public float hp = 20f;
    public float damage = 5f;
    public float walkSpeed = 3f;
    public float rayLength = 0.3f;
    public Vector2 Boxcenter;
    public Vector2 Boxsize;
    public Vector2 oldBoxsize;
    public bool stopCheckLine;
    public float stopTime;

    /// <summary>
    /// OverlapBoxNonAlloc writes at most this many hits, so a scan sees no more than three units.
    /// </summary>
    public Collider2D[] colliders = new Collider2D[3]; //檢測碰撞組




    public float coolDown = 1;

    public bool CanAttack;

    public bool stop;

    public Ray2D ray;
    public RaycastHit2D hit;

    public GameObject TouchTrenches;
    public Collider2D collider;
    public Collider2D old_collider;
    public bool Car;

    public float EnemyHp;

    public int index;
    public int numColliders;

    public GameObject zidan; 
    public Vector3 oldPosition;

    public AudioClip ShotClip;
    public AudioSource audio;
    public GameObject shotEnemy;
    private void Awake()
    {
        animator = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
        startPoint = transform;
        attackMode = false;
        if (transform.localScale.x > 0)
        { Boxcenter = new Vector2(transform.position.x + Boxsize.x / 2, transform.position.y); }
        else
        { Boxcenter = new Vector2(transform.position.x - Boxsize.x / 2, transform.position.y); }
        colliders = new Collider2D[3];
        // These repeating calls, not FixedUpdate, keep the raycast, the target scan and the
        // gunfire sound up to date.
        InvokeRepeating("OnEnter2D", 0.2f, 0.2f);
        InvokeRepeating("CheckAttack", 0.2f, 0.2f);
        InvokeRepeating("PlayShot", 0.1f, 0.1f);
        oldBoxsize = Boxsize;
        oldPosition = transform.position;
        audio = GetComponent<AudioSource>();
        audio.clip = ShotClip;
    }

    protected void FixedUpdate()
    {

        if (stopCheckLine)
            stopTime += Time.deltaTime;

        if (!Die)
        {
            SoldierDie();
            SoldierWalk();
            attack();
            Shot();
        }
            Debug.DrawRay(startPoint.position, startPoint.right * gameObject.transform.localScale.x);
    }

    public void SoldierWalk()
    {
        if (Walk && !Stop)
        {
            startPoint.position = transform.position;
            transform.position = new Vector3(transform.position.x + walkSpeed * Time.deltaTime * transform.localScale.x, transform.position.y, transform.position.z); //移動角色
            if (transform.localScale.x > 0)
            { Boxcenter = new Vector2(transform.position.x + Boxsize.x / 2, transform.position.y); }
            else
            { Boxcenter = new Vector2(transform.position.x - Boxsize.x / 2, transform.position.y); }
            if (transform.position.x >= 70 && transform.localScale.x > 0)
            {
                transform.position = new Vector3(-40,transform.position.y,transform.position.z);
            }
        }
        else
        {
           gun.transform.localEulerAngles = Vector3.zero;
        }

    }
    public void OnEnter2D()
    {
        //每0.2秒檢查一次然後移動
        if (!stopCheckLine)
        {
            // Units with Car set never raycast and so never stop at a line.
            if (!Car)
            {
                ray = new Ray2D(startPoint.position, startPoint.right * gameObject.transform.localScale.x);
                hit = Physics2D.Raycast(ray.origin, ray.direction, rayLength, mask);
                
                //檢測碰撞線
                if (hit.collider != null && hit.collider.tag == "StopLine")
                {
                    Random.Range(0.05f, 0.15f);
                    
                    // Hitting a StopLine sets Stop, which widens the scan box, and records the
                    // trench the line belongs to.
                    if(!Stop)
                        Invoke("changeStop", 0f);
                    
                    Walk = false; 
                    TouchTrenches = hit.collider.transform.parent.gameObject; //找出碰到的戰壕
                }

                
            }
        }
                  
        else
        {
            // While stopCheckLine is set, FixedUpdate accumulates stopTime; after more than 3 s
            // the flag and the trench reference are cleared and raycasting resumes.
            if (stopTime > 3)
            {
                stopTime = 0;
                stopCheckLine = false;
                TouchTrenches = null;
            }
        }
            
    }

    //攻擊檢測
    public virtual void CheckAttack()
    {
        
        numColliders = UnityEngine.Physics2D.OverlapBoxNonAlloc(Boxcenter, Boxsize, 0f, colliders, EnemyMask);
        

        // Each scan restarts target selection from the first hit; attack() then moves index
        // forward past allies or dead units.
        index = 0;
        
    }

  


    public void attack()
    {
        if (numColliders > 0) //攻擊範圍內有敵人
        {
            collider = colliders[index]; //找出碰撞列表的第一個
            if (collider != null)
            {
                EnemyHp = collider.GetComponent<Soldier>().Hp;
                if (collider.tag != gameObject.tag && EnemyHp>0)
                {
                    shotEnemy = collider.gameObject;
                    Walk = false;
                    // The target is only marked here; CanAttack becomes true after a random
                    // 0.05–0.15 s delay, and Shot does the damage.
                    Invoke("ShotEnemy", Random.Range(0.05f, 0.15f));
                    audio.loop = false;
                    if(!audio.isPlaying)
                    audio.Play();
                }
                else
                {
                    if (numColliders > index + 1 && colliders[index+1] != null)
                    {
                        index += 1;
                    }
                    else
                    {
                        // No valid target among the hits: stop shooting and, unless held at a stop
                        // line, resume walking after 0.2 s.
                        CanAttack = false;
                        if (!Stop)
                        {
                            Invoke("changeWalkTrue", 0.2f);
                        }
                    }//若範圍內都是自己人
                }
            }
        }
       
    }

    public float coolDownTimer;
    public void PlayShot()
    {
        if (CanAttack)
        {
            // Right after a shot the timer is near 0, so sustained fire switches the clip to
            // looping; when CanAttack is false the sound is paused rather than stopped.
            if (coolDownTimer <= 0.1)
            {
                audio.loop = true;
            }
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        else
        {
            audio.Pause();
        }
    }
    public void changeWalkTrue()
    {
        Walk = true;
    }
    public void changeWalk()
    {
        if (!Walk)
        {
            Walk = true;
        }
        else
        {
            Walk = false;
        }
    }

    public void changeStop()
    {
        Stop = true;
        

    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(Boxcenter, Boxsize);
    }

    public void Shot()
    {
        coolDownTimer += Time.deltaTime;
        // coolDownTimer grows every step, so with coolDown 1 a unit fires at most once a second;
        // with damage 5, a 20 hp target reaches 0 after four hits, and SoldierDie then sets Die.
        if (CanAttack&& shotEnemy != null && coolDownTimer >=coolDown)
        {
            Attack = true;

            shotEnemy.GetComponent<Soldier>().Hp -=  damage; //被射擊敵人扣血量
            coolDownTimer = 0;

            GameObject go = Instantiate(zidan, transform.position, Quaternion.identity);
            go.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y ,transform.localScale.z);
            Destroy(go, 0.5f);
        }
    }

    public void ShotEnemy()
    {
        CanAttack = true;
    }

    public void SoldierDie()
    {
        if (Hp <= 0)
        {
            Die = true;
        }
    }

    public void destroy()
    {
        Destroy(gameObject);
    }
    public float MaxHp;
}
