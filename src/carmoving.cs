/*
 * Moves the player car from touch and tilt input through its Rigidbody2D velocity, then each frame
 * clamps the transform inside ±maxXpostion and ±maxYpostion. Start needs manager to be assigned,
 * since it plays the engine sound at once. Hitting an object tagged "1" hides the car, stops the
 * sound and hands off to ui.doGameOver.
 */
using UnityEngine;

public class carmoving : MonoBehaviour
{
    public float carspeed;
    public float maxXpostion;
    public pausemathod ui;
    public float maxYpostion;
    private Vector3 position;
    private Rigidbody2D rd;
    private bool currentinputandroid;
    public audiomanager manager;
    private void Awake()
    {
        // Cached here because every Move method and SetValocityZero write its velocity.
        rd = GetComponent<Rigidbody2D>();
        currentinputandroid = true;
    }
    void Start()
    {
        manager.carsound.Play();
        
        position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentinputandroid)
        {
            TouchMove();
            accelarometermove();
        }
        else
        {

            position.x += Input.GetAxis("Horizontal") * carspeed * Time.deltaTime;
            position.y += Input.GetAxis("Vertical") * carspeed * Time.deltaTime;



        }

        // Velocity moves the car; this pass only pulls it back inside the limits, e.g. with
        // maxXpostion 2 an x of 2.3 becomes 2.
        position = transform.position;
        position.x = Mathf.Clamp(position.x,-maxXpostion,maxXpostion);
        position.y = Mathf.Clamp(position.y, -maxYpostion, maxYpostion);
        transform.position = position;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        
        if (col.gameObject.tag == "1")
        {
            
            gameObject.SetActive(false);
            manager.carsound.Stop();
            ui.doGameOver();
            
        }
    }

    public void MoveLeft()
    {
        // Assigning a whole vector drops any vertical speed, so the car moves along one axis at a
        // time.
        rd.velocity = new Vector2(-carspeed, 0);
        Debug.Log(-carspeed + "velocity");
    }

    public void MoveRight()
    {
        rd.velocity = new Vector2(carspeed, 0);
    }
    public void MoveUp()
    {
        rd.velocity = new Vector2(0, carspeed);
        Debug.Log(-carspeed + "velocity");
    }

    public void MoveDown()
    {
        rd.velocity = new Vector2(0, -carspeed);
    }

    public void SetValocityZero()
    {
        rd.velocity = Vector2.zero;
    }


    void TouchMove()
    {
        if (Input.touchCount > 0)
        {
            
            Touch touch = Input.GetTouch(0);

            // Integer division: a 1081-pixel-wide screen gives 540, and a touch exactly there
            // triggers neither side.
            float middle = Screen.width / 2;
            // Only a touch's Began frame sets velocity; that speed then persists while a finger
            // stays down unless tilt overrides it.
            if (touch.position.x < middle && touch.phase == TouchPhase.Began)
            {
                MoveLeft();
            }

            if (touch.position.x > middle && touch.phase == TouchPhase.Began)
            {
                MoveRight();
            }

        }
        else
        {
            SetValocityZero();
        }
    }


    /// <summary>
    /// Runs after TouchMove each frame, so tilt overrides touch; a reading within ±0.1 zeroes
    /// velocity unless a finger is down.
    /// </summary>
    void accelarometermove()
    {
        float x = Input.acceleration.x;

        if (x < -0.1f)
        {
            MoveLeft();
        }
        else if (x > 0.1f)
        {
            MoveRight();
        }
        else if (Input.touchCount == 0)
        {
            SetValocityZero();
        }

    }



}
