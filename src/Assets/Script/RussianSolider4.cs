/*
 * A soldier variant that fires a sweeping spray instead of single aimed shots. Its own
 * CheckAttack, run every 0.2 s by the base class, picks a target from the overlap box, and after a
 * random 0.05–0.15 s delay ShotEnemy sets CanAttack. FixedUpdate then calls Shot, which spawns a
 * Fire object on each cooldown at an angle that swings back and forth. Unlike the base loop,
 * FixedUpdate here does not call attack(), and Shot subtracts no Hp itself.
 */
using UnityEngine;

public class RussianSolider4 : Soldier
{
    
    /// <summary>
    /// Hides the base trigger-based Attack with the animator's Attack bool, so it can be read back;
    /// Shot fires only while it is true.
    /// </summary>
    public bool Attack
    {
        get { return animator.GetBool("Attack"); }
        set { animator.SetBool("Attack", value); }
    }
    public GameObject Fire;
    public Collider2D[] FireEnemy;
    public float FireSpeed;
    public float FireRadiu;
    public float FireRadiuSpeed;

    

    protected void FixedUpdate()
    {
        if(stopCheckLine)
            stopTime += Time.deltaTime;
        if (!Die)
        {
            SoldierDie();
            SoldierWalk();
            Shot();
        }
            Debug.DrawRay(startPoint.position, startPoint.right * gameObject.transform.localScale.x);
    }
    
    //攻擊檢測
    public override void CheckAttack()
    {
        
        int numColliders = UnityEngine.Physics2D.OverlapBoxNonAlloc(Boxcenter, Boxsize, 0f, colliders, EnemyMask);
      
        
        MonoBehaviour.print(numColliders);
        if (numColliders > 0)
        {
            //攻擊範圍內有敵人
            FireEnemy = colliders;
            // index is kept between scans; if the new scan found fewer colliders, selection starts
            // again from the first.
            if (index >= numColliders)
                index = 0;
            collider = colliders[index]; //找出碰撞列表的第一個
            if (collider.tag != this.gameObject.tag)
            {
                
                shotEnemy = collider.gameObject;
                Walk = false;
                Attack = true;
                Invoke("ShotEnemy", Random.Range(0.05f, 0.15f));
            }
            else
            {
                if (numColliders > index + 1 && colliders[index+1] != null)
                {
                    index += 1;
                }
                else
                {
                    index = 0;
                    CanAttack = false;
                    if (!Stop)
                        Invoke("changeWalkTrue", 0.2f);
                }//若範圍內都是自己人
            }
        }
        else
        {
            CanAttack = false;
            if (!Stop)
            {
                Walk = true;
            }
        }
    }
    
    public void Shot()
    {
        coolDownTimer += Time.deltaTime;
        if (CanAttack &&FireEnemy.Length!=0&& coolDownTimer >=coolDown&&Attack)
        {
           
            
                // The angle moves by FireRadiuSpeed per shot, and the speed flips sign past ±65
                // degrees. For example, 60 with speed 10 becomes 70, so the next shots go to 60,
                // then 50, sweeping back down.
                FireRadiu += FireRadiuSpeed;
                if (FireRadiu >= 65)
                {
                    FireRadiuSpeed = -FireRadiuSpeed;
                }
                else if(FireRadiu<=-65)
                {
                    FireRadiuSpeed = -FireRadiuSpeed;
                }

                print(123);
                coolDownTimer = 0;

                GameObject go = Instantiate(Fire, transform.position, Quaternion.identity);
                go.transform.localEulerAngles = new Vector3(0, 0, FireRadiu);
                go.transform.localScale = new Vector3(go.transform.localScale.x * transform.localScale.x,go.transform.localScale.y,go.transform.localScale.z);
                Destroy(go, 1);
       
        }
    }

    
}
