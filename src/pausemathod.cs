/*
 * Keeps the score, freezes play on game over and serves the pause, restart, menu and quit buttons.
 * The car calls doGameOver, which stops scoring, sets timeScale to 0 and shows every button in
 * btns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pausemathod : MonoBehaviour
{
    public Button[] btns;
    private bool gameover;

    public Text scoretext;
    private int score;

    void Start()
    {
        gameover = false;
        score = 0;
        // First tick after one second, then every half second; Invoke does not fire while
        // timeScale is 0, so pausing also stops scoring.
        InvokeRepeating("scoreupdate", 1f, 0.5f);
    }
    void scoreupdate()
    {
        if (!gameover)
        {
            score += 1;
        }



    }
    void Update()
    {
        if (scoretext != null)
        {
            scoretext.text = "Score :" + score;

        }
    }

    public void doGameOver()
    {
        Time.timeScale = 0;
        gameover = true;
        foreach(Button btn in btns)
        {
            btn.gameObject.SetActive(true);
        }
    }

    public void Play()
    {
        restart();

    }

    public void Pause()
    {
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        
    }

    public void Exit()
    {
        Application.Quit();

    }

    public void restart()
    {
        
        Time.timeScale = 1;
        // These statics outlive scene loads, so restart puts the difficulty values back before
        // reloading scene 1.
        enemy1.speed = 6f;
        car_enemies.delaytimer = 1f;
        SceneManager.LoadScene(1);
    }

    public void menu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
