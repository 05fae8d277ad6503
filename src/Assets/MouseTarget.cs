/*
 * Moves this object with W, A, S and D at speed units per second, and sets it each frame as the
 * virtual camera's Follow and LookAt target. W wins over S, and D over A, when both are held.
 */
using Cinemachine;
using UnityEngine;

public class MouseTarget : MonoBehaviour
{
    public float speed = 10;
    public CinemachineVirtualCamera virtualCamera;
    

    void Awake()
    {

        
    }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.W)) {
            transform.position += Vector3.up * speed * Time.deltaTime;
        }else if ((Input.GetKey(KeyCode.S))) {
            
            transform.position += Vector3.down * speed* Time.deltaTime;
        }

        if ((Input.GetKey(KeyCode.D))) {
            transform.position += Vector3.right *speed* Time.deltaTime;
        }else if ((Input.GetKey(KeyCode.A))) {
            
            transform.position += Vector3.left * speed * Time.deltaTime;
        }
        virtualCamera.LookAt = transform;
        virtualCamera.Follow = transform;
    }
}
