/*
 * Spawns sweets and garbage at x 11.5 and a random height, parenting them to the terrain piece in
 * slot 1 so they travel with it. Sweets come on random intervals with at most two alive at once;
 * garbage waits on a timer that the garbage script restarts whenever a garbage item is removed.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] obstacleArray;
    public GameObject[] sweetArray;
    public TerrainMover train;
    public bool grounded;
    public float timeToSweet;
    public float lastSweet;
    public int sweetCount = 0;
    public float timeToGarbage;
    public float lastGarbage;

    private Vector2 position = Vector2.zero;
    private float countTime = 0f;
    private float reducedTime = 0f;

    void Start()
    {
        timeToSweet = Random.Range(2.5f, 4.5f);
        countTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {

        //timer
        reducedTime = Time.time - countTime;


        // is it time to spawn an obstacle?
        if (reducedTime - lastGarbage >= timeToGarbage)
        {
            //reset garbage timer
            timeToGarbage = 100f;
            // spawn obstacle
            SpawnGarbage();

        }
        // The first sweet comes 2.5 to 4.5 s after Start, later ones 0.5 to 2.5 s after the
        // previous spawn.
        if ((reducedTime - lastSweet) >= timeToSweet && sweetCount < 2)
        {
            timeToSweet = Random.Range(0.5f, 2.5f);

            SpawnSweets();
        }
    }

    public void SpawnSweets()
    {
        float y = Random.Range(1.2f, 4.5f);
        position = new Vector2(11.5f, y);
        GameObject newSweet = Instantiate(sweetArray[Random.Range(0, sweetArray.Length)], position, Quaternion.identity);
        newSweet.transform.parent = train.terrainPlaces[1].transform;
        lastSweet = reducedTime;
        sweetCount++;
    }

    public void GarbageTimer()
    {
        // A new gap of 0 to 1.75 s counted from this removal, so the next garbage waits for a
        // removal unless 100 s pass.
        timeToGarbage = Random.Range(0f, 1.75f);
        lastGarbage = reducedTime;
    }


    public void SpawnGarbage()
    {
        float y = Random.Range(1f, 5.5f);
        position = new Vector2(11.5f, y);
        GameObject newGarbage = Instantiate(obstacleArray[Random.Range(0, obstacleArray.Length)], position, Quaternion.identity);
        newGarbage.transform.parent = train.terrainPlaces[1].transform;
    }
}
