using UnityEngine;

public class car_enemies : MonoBehaviour
{
    
    public GameObject[] obj;
    private int carno;
    private float timer;
    public float maxpos =4f;
    /// <summary>
    /// Static and shared by every spawner; trackrunning lowers it over time and restart resets it.
    /// </summary>
    public static float delaytimer = 1f;
    // Start is called before the first frame update
    void Start()
    {
        timer = delaytimer;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            Vector3 pos = new Vector3(Random.Range(-maxpos, maxpos), transform.position.y, transform.position.z);
            // The int upper bound is exclusive, giving 0 to 3; obj needs at least four entries.
            carno = Random.Range(0, 4);
            Instantiate(obj[carno], pos, transform.rotation);
            timer = delaytimer;
        }
    }
}
