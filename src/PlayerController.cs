using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public GameManager manager;
    public GroundCheck groundCheck;
    public float jumpSpeed;

    // Update is called once per frame
    void Update()
    {
        // A press of space jumps only while the feet touch the ground.
        if (Input.GetKeyDown("space") && groundCheck.grounded)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, jumpSpeed);
        }
    }

    public void EatSweet()
    {
        // The board is drawn anew, one digit object a slot, 1.4 units apart right of scorePos.
        manager.score++;
        string number = manager.score.ToString();
        for (int i = 0; i < number.Length; i++)
        {
            Destroy(manager.scoreBoard[i]);
            manager.scoreBoard[i] = Instantiate(manager.digits[number[i] - '0'], new Vector2(manager.scorePos.transform.position.x + 1.4f * (i + 1), manager.scorePos.transform.position.y), Quaternion.identity);
            manager.scoreBoard[i].transform.parent = manager.scorePos.transform;
        }
    }

    public void EatGarbage()
    {
        SceneManager.LoadScene("LoseScene");
    }
}
