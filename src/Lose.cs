/*
 * A space release reloads MainScene once waitime seconds have passed since Awake; holding space
 * five seconds quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lose : MonoBehaviour
{
    public float timeHeld;
    public float losstime;
    public float waitime = 1f;

    void Awake()
    {
        losstime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("space"))
        {
            timeHeld = timeHeld + Time.deltaTime;
            if (timeHeld >= 5.0f)
            {
                Application.Quit();
            }
        }

        if (Input.GetKeyUp("space"))
        {
            timeHeld = 0;
        }

        // The delay keeps a release of a press begun during play from restarting at once.
        if(Input.GetKeyUp("space") && ((Time.time - losstime) >= waitime))
        {
            SceneManager.LoadScene("MainScene");
        }



    }
}
