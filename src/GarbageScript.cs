/*
 * A garbage item removes itself once past the border's x or on touching the player, who eats it.
 */
using UnityEngine;

public class GarbageScript : MonoBehaviour
{
    public Spawner spawn;

    void Awake()
    {
        spawn = GameObject.FindGameObjectWithTag("Respawn").GetComponent<Spawner>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        if (pos.x <= GameObject.FindGameObjectWithTag("Border").transform.position.x)
        {
            SelfDestruct();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == ("Player"))
        {
            other.GetComponent<PlayerController>().EatGarbage();
            SelfDestruct();
        }
    }

    void SelfDestruct()
    {
        // Each removal restarts the spawner's garbage timer; after a spawn the spawner otherwise
        // waits 100 s.
        spawn.GarbageTimer();
        Destroy(this.gameObject);
    }
}
