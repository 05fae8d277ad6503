/*
 * Each frame, checks an unrotated 1-by-25 box at this object's position for any collider on the
 * Enemy layers; once one is found, Lost becomes true and nothing here clears it.
 */
using UnityEngine;

public class CheckLost : MonoBehaviour
{
    private BoxCollider2D box;
    public LayerMask Enemy;
    public Collider2D[] colliders;
    public int numColliders;
    public bool Lost;
   

    private void Awake() {
        box = GetComponent<BoxCollider2D>();
        // One slot is enough because only whether any hit exists matters.
        colliders = new Collider2D[1];
    }

    void Update()
    { 
        numColliders = Physics2D.OverlapBoxNonAlloc(transform.position, new Vector2( 1, 25), 0, colliders, Enemy);
        if (numColliders > 0) {
            Debug.Log("你输了");
            Lost = true;
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawWireCube( transform.position,new Vector3( 1, 25, 0));
       
    
    }
}
