using UnityEngine;

public class destroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only objects tagged "1" are removed, so the player and the track never are.
        if (col.gameObject.tag == "1")
        {
            Destroy(col.gameObject);
        }

    }
}
