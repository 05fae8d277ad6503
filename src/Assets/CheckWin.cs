/*
 * Detects a Player-layer collider in a 1-by-25 box at this object's position, then sets Victory
 * and records progress in text files under the data folder. Awake takes the level number from the
 * last character of the active scene name and picks the campaign's level file from the first
 * letter. On a hit, Update writes the next level number to that file. It may also append a digit
 * to Data.txt, whose length MouseCheck uses as the count of unlocked soldier kinds.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckWin : MonoBehaviour
{
    public LayerMask Player;
    public Collider2D[] colliders;
    public int numColliders;
    public string levelData;
    public string levelnow;
    public string playerData;
    public bool Victory;

    private void Awake() {
        Scene curscene = SceneManager.GetActiveScene();
        // Only one character is taken, so a scene named "UK3" gives "3" and only single-digit
        // levels are read.
        levelnow = curscene.name[curscene.name.Length - 1].ToString();
        
        if (curscene.name[0] == 'R') {
            levelData =Application.dataPath+ "/PlayerData/levelDataRussian.txt";
            
        }else if (curscene.name[0] == 'U') {
            
           
            levelData = Application.dataPath+ "/PlayerData/levelDataUK.txt";
        }
        
        // Read once here; the appends in Update build on this cached copy, not on a fresh read.
        playerData = File.ReadAllText(Application.dataPath+ "/PlayerData/Data.txt");
        colliders = new Collider2D[1];
    }

    // Update is called once per frame
    void Update()
    {
         numColliders = Physics2D.OverlapBoxNonAlloc(transform.position, new Vector2( 1, 25), 0, colliders, Player);
         if (numColliders > 0)
         {
             Debug.Log("你赢了");
             Victory = true;
             // Example: levelnow "2" writes "3". This runs on every frame the player stays in the
             // box, rewriting the same content.
             File.WriteAllText(levelData,(int.Parse(levelnow)+1).ToString());
            if (int.Parse(levelnow) == 2)
            {
                // Appending only while the string is short caps how many kinds this level can
                // unlock; a length-2 string becomes length 3.
                if (playerData.Length <= 2) {
                    File.WriteAllText(Application.dataPath + "/PlayerData/Data.txt",playerData +'2');

                }
                
            }
            else if (int.Parse(levelnow) == 3)
            {
                if (playerData.Length <= 3) {
                    File.WriteAllText(Application.dataPath + "/PlayerData/Data.txt",playerData +'3');
                }
                else if (playerData.Length <= 4)
                {
                    File.WriteAllText(Application.dataPath + "/PlayerData/Data.txt",playerData +'4');
                }
            }
            else if (int.Parse(levelnow) == 4)
            {
                if (playerData.Length <= 5) {
                    File.WriteAllText(Application.dataPath + "/PlayerData/Data.txt",playerData +'5');
                }
                
            }
         }
         
         
         
         
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawWireCube( transform.position,new Vector3( 1, 25, 0));
       
    
    }
}
