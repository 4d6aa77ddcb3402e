/*
 * Scrolls the object left at speed from its Awake position, jumping back to it each time the
 * offset reaches size.
 */
using UnityEngine;


public class BackgroundScroll : MonoBehaviour
{
    public float speed;
    public float size;




    private Vector2 startPos;
    private float countTime = 0f;
    private float reducedTime = 0f;



    void Awake()
    {
        startPos = transform.position;

    }

    // Update is called once per frame
    void Update()
    {

        reducedTime = Time.time - countTime;
        // Speed 2, size 10, 7 s elapsed: offset 4.
        float repeatSize = Mathf.Repeat(reducedTime * speed, size);
        transform.position = startPos + Vector2.left * repeatSize;



    }

    void Start()
    {
        countTime = Time.time;
    }
}
