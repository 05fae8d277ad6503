/*
 * Adds grenades to the base soldier: each physics step, after the base logic, a grenade is thrown
 * whenever CanAttack is set and CodeTimeGrenade seconds have passed since the last throw.
 */
using UnityEngine;

public class Stormtrooper : Soldier
{
    public int GrenadeNum = 4;
    public int MaxGrenadeNum = 4;
    public GameObject Grenade;
    public int FillGrenadeTime = 7;
    public float CodeTimeGrenade;
    public float CodeTimeGrenadeTimer;
    

    private void FixedUpdate()
    {
        base.FixedUpdate();
        CodeTimeGrenadeTimer += Time.deltaTime;
        Attackgrenade();
    }

    

    private void Attackgrenade()
    {
        if (GrenadeNum > 0)
        {
            if (CodeTimeGrenadeTimer >= CodeTimeGrenade && CanAttack)

            {
                animator.SetTrigger("Grenade");
                GameObject temp = Instantiate(Grenade, transform.position, Quaternion.identity);
                temp.transform.localScale = transform.localScale;
                CodeTimeGrenadeTimer = 0;
                GrenadeNum--;
            }
        }
        else
        { 
            // An empty stock refills to MaxGrenadeNum once FillGrenadeTime seconds have passed
            // since the last throw, for example 7 s after the fourth.
            if (CodeTimeGrenadeTimer >= FillGrenadeTime)
            {
                GrenadeNum = MaxGrenadeNum;
            }
        }
    }
}
