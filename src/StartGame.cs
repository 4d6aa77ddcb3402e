/*
 * Steps through screens on each space release: the first two releases show instruction sprites 0
 * and 1, and the third loads MainScene; holding space five seconds quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    private int count = 0;
    public float timeHeld;
    public Sprite[] instruction;
    public GameObject[] iceCreams;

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
           if(count == 2)
           {
                SceneManager.LoadScene("MainScene");
                // Removes only this component, not its object.
                Destroy(this);
           }
           else
           {
                gameObject.GetComponent<SpriteRenderer>().sprite = instruction[count];
                count++;
           }

           // The first release also removes both ice-cream objects.
           if(count == 1)
            {
                Destroy(iceCreams[0]);
                Destroy(iceCreams[1]);
            }


        }


    }
}
