/*
 * A sweet removes itself once past the border's x or when the player touches and eats it.
 */
using UnityEngine;

public class SweetScript : MonoBehaviour
{
    public Spawner spawn;

    void Awake()
    {
        spawn = GameObject.FindGameObjectWithTag("Respawn").GetComponent<Spawner>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        // The border is looked up by tag on every frame.
        if (pos.x <= GameObject.FindGameObjectWithTag("Border").transform.position.x)
        {
            SelfDestruct();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == ("Player"))
        {
            other.GetComponent<PlayerController>().EatSweet();
            SelfDestruct();
        }
    }


    void SelfDestruct()
    {
        // Each removal frees a slot under the spawner's limit of two live sweets.
        spawn.sweetCount = spawn.sweetCount - 1;
        Destroy(this.gameObject);

    }
}
