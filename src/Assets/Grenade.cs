/*
 * Flies a grenade in a straight line to a random landing point ahead of its facing, then damages
 * masked colliders in a box there and leaves a short-lived explosion effect. Start picks target
 * and records startPosition. Update advances speed units per second until the travelled distance
 * reaches the start-to-target distance. It then snaps to target and calls GrenadeBoom, which
 * destroys the grenade.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class Grenade : MonoBehaviour
{
      public float speed = 20f;
      public Vector2 Boxcenter;
      public Vector2 Boxsize;
      public Collider2D[] colliders = new Collider2D[1];
      public int GrenadeDamage = 20;
      private Vector3 startPosition; // 初始位置
      public Vector3 target; // 直接指定结束位置
      public Vector3 direction; // 方向
      public float distance; // 距离
      public float moveDistance; // 移动距离
      public bool move = true;
      public GameObject Boom;
      public Vector2 BoomSize;
      public LayerMask mask;
      public int numColliders;
      
      // Start is called before the first frame update
      void Start()
      {
          Boxcenter = transform.position;
          if (transform.localScale.x > 0) {
              // Facing right (positive x scale), the landing x is Boxsize.x ahead plus an integer
              // offset of -2 to 2, since the int Random.Range excludes 3; y falls within half of
              // Boxsize.y either side. Example: with Boxsize (10, 4) from x 0, it lands between x
              // 8 and 12.
              target = new Vector2(
                  Boxcenter.x + Boxsize.x + Random.Range(-2,3),
                  Boxcenter.y + Random.Range(-Boxsize.y  / 2, Boxsize.y / 2)
              );
          }
          else {
              target = new Vector2(
                  Boxcenter.x - Boxsize.x - Random.Range(-2,3),
                  Boxcenter.y + Random.Range(-Boxsize.y / 2, Boxsize.y / 2)
              );
          }
          
          startPosition = transform.position;
          move = true;
      }

      // Update is called once per frame
      void Update()
      {
          if (move) {
              // Both endpoints are fixed after Start, so direction and distance stay the same
              // every frame.
              direction = (target - startPosition).normalized;
        
              // 计算距离
              distance = Vector3.Distance(startPosition, target);
              moveDistance += speed * Time.deltaTime;
              
              if (moveDistance < distance) {
                  // 移动对象
                  transform.position += direction * speed * Time.deltaTime;
              }
              else {
                  Boxcenter = transform.position;
                  numColliders = Physics2D.OverlapBoxNonAlloc(Boxcenter, BoomSize, 0, colliders, mask);
                  move = false;
                  transform.position = target;
                  GrenadeBoom();
              }
          }
      }

      private void GrenadeBoom() {
          // With the default one-slot array, at most one collider takes damage per blast.
          numColliders = Physics2D.OverlapBoxNonAlloc(Boxcenter, BoomSize, 0, colliders, mask);
          if (numColliders > 0) {
              print(666);
              foreach (var V in colliders) {
                  if(V != null)
                      V.GetComponent<Soldier>().Hp -= GrenadeDamage;
                    
                
              }
          }
          var boom = Instantiate(Boom, transform.position, Quaternion.identity);
          boom.transform.localScale = transform.localScale;
          Destroy(boom, 0.3f);
          Destroy(gameObject);
      }
}
