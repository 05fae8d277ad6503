/*
 * Moves a fading, shrinking flame sprite along the angle it spawned with, damaging each masked
 * collider under its box every frame. Start converts the z rotation to radians and then zeroes the
 * rotation, so the sprite draws unrotated while Update still uses the angle for motion.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;

public class Fire : MonoBehaviour
{
    public float FireSpeed;
    private SpriteRenderer Renderer;
    public float FireDamage;
    public int numColliders;
    public Vector2 Boxcenter;
    public Vector2 BoomSize;
    public Collider2D[] colliders;
    public LayerMask mask;
    public Color color;
    public float radians;
    
   
    
    
  

  

    // Start is called before the first frame update
    void Start()
    {
      
        Renderer = GetComponent<SpriteRenderer>();
       radians =  transform.localEulerAngles.z *Mathf.Deg2Rad;
       transform.localEulerAngles = Vector3.zero;

    }

    // Update is called once per frame
    void Update()
    {
        // The x step is multiplied by localScale.x, so a mirrored (negative) scale reverses
        // horizontal travel.
        Vector2 position = new Vector2(Mathf.Cos(radians) * transform.localScale.x, 
            +Mathf.Sin(radians)) * FireSpeed * Time.deltaTime;

        // Alpha drops 0.02 per frame, not per second, so it falls from 1 to 0 in 50 frames.
        Renderer.color = new Color(Renderer.color.r, Renderer.color.g, Renderer.color.b, Renderer.color.a - 0.02f);

        
        transform.position  += (Vector3) position;
        transform.localScale += new Vector3(-0.01f, 0.01f, 0);
        FireEnemy();
       
    }

    private void FireEnemy() {
        numColliders = Physics2D.OverlapBoxNonAlloc(transform.position, BoomSize, 0, colliders, mask);
        if (numColliders > 0)
        {
            print(666);
            for (int i = 0; i < numColliders; i++)
            {
                var V = colliders[i];
                if(V != null)
                V.GetComponent<Soldier>().Hp -= FireDamage;
                    
                
            }
        }
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.green;

        Gizmos.DrawWireCube( transform.position,  BoomSize);
       
    
    }
}
