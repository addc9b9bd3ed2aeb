using UnityEngine;

public class enemy1 : MonoBehaviour
{
    /// <summary>
    /// Static so every enemy shares one speed, raised by 0.5 every 5 seconds.
    /// </summary>
    public static float speed = 6f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(speed);
        transform.Translate(Vector3.down * speed * Time.deltaTime);
        
    }
}
