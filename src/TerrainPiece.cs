using UnityEngine;

public class TerrainPiece : MonoBehaviour
{

    public GameObject spawnTrigger;
    public float speed;

    void Awake()
    {
        // Pieces stay still until GameManager enables them after the countdown.
        this.enabled = false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

            if (Input.GetKey("space"))
            {
                // Holding space moves terrain 1.4 times faster; background scroll is unaffected.
                transform.Translate(Vector2.left * speed * 1.4f * Time.deltaTime); // boost
            }
            else
            {
                transform.Translate(Vector2.left * speed * Time.deltaTime);  // normal
            }
        

    }

    public void Destroy()
    {
        Destroy(this);
    }
}
