using UnityEngine;

public class zidan : MonoBehaviour
{
    public float speed = 40f;

    public float radians;//旋轉角度
    // Start is called before the first frame update
    void Start()
    {
        // The spread is ±0.1 rad, about ±5.7 degrees.
        radians = Random.Range(-0.1f , 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        // The x sign follows scale, so a scale of -1 at speed 40 moves left about 40 units per
        // second. The scale's size multiplies the speed too.
        Vector2 ZDpos = new Vector2(Mathf.Cos(Mathf.Abs(radians)) * transform.localScale.x, Mathf.Sin(radians)) * speed* Time.deltaTime ; //往旋轉射為角度調整彈道

        transform.position += (Vector3)ZDpos;

        
    }
}
