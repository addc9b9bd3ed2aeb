using UnityEngine;

public class audiomanager : MonoBehaviour
{
    /// <summary>
    /// Holds the engine loop sound; the player car starts it on spawn and stops it on crash.
    /// </summary>
    public AudioSource carsound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
