/*
 * Recycles two terrain pieces: when the spawn trigger of the piece in slot 1 passes the border,
 * the slots swap and the new slot-1 piece is placed at x 65.9, y -2.
 */
using UnityEngine;

public class TerrainMover : MonoBehaviour
{
    public GameObject player;
    public GameObject[] terrainPlaces;
    public GameObject currentPiece;
    public GameObject border;


    void Awake()
    {
       player = GameObject.FindGameObjectWithTag("Player");
       border = GameObject.FindGameObjectWithTag("Border");
       // Starts disabled; GameManager enables it when the countdown ends.
       this.enabled = false;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        Vector3 trigger = terrainPlaces[1].GetComponent<TerrainPiece>().spawnTrigger.transform.position;
        if (trigger.x <= border.transform.position.x)
        {

            Move();
        }

   

    }

    public void Move()
    {
        currentPiece = terrainPlaces[1];
        terrainPlaces[1] = terrainPlaces[0];
        terrainPlaces[0] = currentPiece;
        terrainPlaces[1].transform.position = new Vector2(65.9f, -2f);
    }
}
