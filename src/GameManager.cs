/*
 * Runs a three-second countdown that destroys one light per second, then starts play by freezing
 * the player's x and enabling the background scroll, terrain mover and every terrain piece; once
 * playing, a ten-second continuous space hold quits. At Start it places the first score digit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject player;
    public float timeHeld;
    private float timeSinceStart = 0f;
    public bool gameStart = false;
    public GameObject[] lights;
    public TerrainMover mover;
    public TerrainPiece[] tPieces;
    public BackgroundScroll bScroll;
    public GameObject[] scoreBoard = new GameObject[3];
    public GameObject[] digits;
    public GameObject scorePos;
    public int score;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Start()
    {
        // The digit sits 1.4 units right of the anchor and is parented to it, so it moves with the
        // anchor.
        scoreBoard[0] = Instantiate(digits[0], new Vector2(scorePos.transform.position.x + 1.4f, scorePos.transform.position.y), Quaternion.identity);
        scoreBoard[0].transform.parent = scorePos.transform;

    }

    // Update is called once per frame
    void Update()
    {
        if (gameStart == true)
        {
            if (Input.GetKey("space"))
            {
                timeHeld = timeHeld + Time.deltaTime;
                if (timeHeld >= 10.0f)
                {
                    Application.Quit();
                }


            }

            if (Input.GetKeyUp("space"))
            {
                timeHeld = 0;
            }
        }
        else
        {
            
            timeSinceStart = timeSinceStart + Time.deltaTime;

            // Thresholds are checked highest first so only one branch runs per frame; gameStart
            // turns true on the three-second frame, so StartGame runs once.
            if (timeSinceStart >= 3f)
            {
                Destroy(lights[2]);
                gameStart = true;
                StartGame();
            }

            else if (timeSinceStart >= 2f)
            {
                Destroy(lights[1]);
            }
            else if (timeSinceStart >= 1f)
            {
                Destroy(lights[0]);
            }



        }




    }

    void StartGame()
    {
        // Assigning replaces any other constraints, leaving only x frozen.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
        bScroll.enabled = true;
        mover.enabled = true;
        for(int i =0; i < tPieces.Length; i++)
        {
            tPieces[i].enabled = true;
        }

    }





}
