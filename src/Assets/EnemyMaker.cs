/*
 * Spawns enemies in cycles through EnemyList and sends them forward once enough gather at a
 * trench. makeSolider runs from one second after Awake and records each spawn in gameObjects.
 * After each full cycle it sets Timer, and Update blocks spawning until makeTimeLong seconds pass.
 * Every five seconds, moveSolider counts the live enemies whose TouchTrenches is each tagged
 * trench. If more than GoNum are at one trench, it sets them walking with a positive walkSpeed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyMaker : MonoBehaviour
{
    public float makeTime = 1.1f;
    public float makeTimeLong = 4f;
    public int index = 1;
    public GameObject[] EnemyList;
    public List<GameObject> gameObjects;
    public List<GameObject> GoSolider;
    public int GoNum = 8;
    public GameObject[] Trenches;
    public float makeTimeLongTimer;
    public bool Timer=false;
    private GameObject solider;
    public Transform makePoint;
    public AudioClip GoClip;

    private void Awake() {
    
            Trenches = GameObject.FindGameObjectsWithTag("Trenches");
            // InvokeRepeating takes the interval once, so later changes to makeTime do not alter
            // the spawn rate.
            InvokeRepeating(nameof(makeSolider), 1.0f, makeTime);
            InvokeRepeating(nameof(moveSolider), 5.0f, 5.0f);
    
       
            
        
    }

    void Update()
    {
        if (Timer)
        {
            makeTimeLongTimer += Time.deltaTime;
            if (makeTimeLongTimer > makeTimeLong)
            {
                Timer = false;
                makeTimeLongTimer = 0;
                
                
            }
        }
    }

    private void makeSolider() {
        if (!Timer)
        {
            // Random x within 5 units either side of makePoint, random y in the band between -5
            // and 5.
            var enemy = Instantiate(
                EnemyList[index % EnemyList.Length],
                new Vector3(Random.Range(makePoint.position.x - 5, makePoint.position.x + 5),
                    Random.Range(5f, -5f),
                    0),
                Quaternion.identity);
            index++;
            gameObjects.Add(enemy);
            // index starts at 1, so with three prefabs the first pause follows two spawns and
            // later pauses follow every three; makeTimeLongTimer == 0 confirms no pause is already
            // counting.
            if (index % EnemyList.Length == 0 && makeTimeLongTimer == 0)
            {
                Timer = true;
               
                
                
            }
            
           
        }
        
    }

    private void moveSolider() { 
            foreach (var V in Trenches)
            {
                int num = 0;
                // Rebuilt per trench, so it holds only the group at the trench being checked.
                GoSolider.Clear();
                for(int i = 0;i<gameObjects.Count;i++) {
                    solider = gameObjects[i];
                    if (solider == null)
                    {
                        // Destroyed enemies compare equal to null in Unity and are dropped from
                        // the list here.
                        gameObjects.Remove(solider);
                    }
                    else if (solider.GetComponent<Soldier>().TouchTrenches == V)
                    {
                        num ++;
                        GoSolider.Add(solider);
                      
                    }
                }

                if(num > GoNum)
                {
                    AudioSource.PlayClipAtPoint(GoClip, transform.position);
                    foreach (var s in GoSolider)
                    {
                        Soldier soldierScript = s.GetComponent<Soldier>();
                        soldierScript.stopCheckLine = true;
                        soldierScript.Walk = true;
                        soldierScript.Stop = false;
                        if (soldierScript.walkSpeed < 0)
                        {
                            soldierScript.walkSpeed *= -1;
                        }

                    }
                }
            }
    }
}
