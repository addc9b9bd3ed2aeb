using UnityEngine;

public class trackrunning : MonoBehaviour
{
    public float speed;
    private Vector2 offset;
    // Start is called before the first frame update
    void Start()
    {
        // Difficulty rises every 5 seconds, starting after 1 second.
        InvokeRepeating("speedincrease", 1, 5);
    }

    // Update is called once per frame
    void Update()
    {
        offset = new Vector2(0, Time.time * speed);
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

    void speedincrease()
    {
        enemy1.speed += 0.5f;
        // Stops reducing once the delay reaches about 0.4, so the spawn interval has a floor near
        // 0.4 seconds.
        if(car_enemies.delaytimer > 0.4)
        {
            car_enemies.delaytimer -= 0.05f;
           

        }
    }
}
