/*
 * Flags contact with Ground-tagged triggers; leaving any one clears it, even if another still
 * overlaps, until the next stay event.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool grounded;

    void Awake()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            grounded = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            grounded = false;
        }
    }
}
