/*
 * Checks the game through the stub engine. The constructor points Engine at Program.Build, loads
 * scene 0 and calls Play on its pausemathod. Each test then advances 0.02-second frames with Run
 * and asserts on positions, score text, buttons and static fields such as enemy1.speed. Engine,
 * Input and Time are static and shared by every test. Enemies are counted by their tag "1".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static carmoving car => Engine.Find<carmoving>();
    static pausemathod ui => Engine.Find<pausemathod>();

    public GameTests()
    {
        Engine.build = Program.Build;
        // Input is static, so tilt set by an earlier test would otherwise carry over.
        Input.acceleration = default;
        Engine.Load(0);
        ui.Play();
    }

    static void Run(float seconds)
    {
        // A count that is not whole is rounded up, so time may run slightly past the given
        // seconds, unlike Program's run command, which rounds.
        for (var i = 0; i < seconds / 0.02f; i++)
        {
            Engine.Frame(0.02f);
        }
    }

    static GameObject[] Enemies() => Engine.objects.Where(o => o.tag == "1").ToArray();

    /// <summary>
    /// Clones the first enemy prefab exactly on the car, so their boxes overlap and the next frame
    /// sends OnCollisionEnter2D.
    /// </summary>
    static void Crash()
    {
        Run(1.1f);
        Object.Instantiate(Engine.Find<car_enemies>().obj[0], car.transform.position, default);
        Run(0.02f);
    }

    [Fact]
    public void TiltSteersWithinTheRoad()
    {
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Run(1);
        Assert.Equal(4, car.transform.position.x);
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Run(0.5f);
        Input.acceleration = new Vector3(0.05f, 0, 0);
        Run(0.1f);
        var x = car.transform.position.x;
        Run(0.3f);
        Assert.Equal((x, true), (car.transform.position.x, x < 2));
        // A default Touch lies at x 0 with phase Began, the stub's only phase.
        Input.touches.Add(default);
        Run(0.04f);
        Input.touches.Clear();
        Assert.True(car.transform.position.x < x);
    }

    [Fact]
    public void EnemiesDriveDownToTheDestroyer()
    {
        // With the car inactive, Engine skips its script and nothing can collide with it.
        car.gameObject.SetActive(false);
        Run(1.1f);
        var first = Enemies().Single();
        Assert.InRange(first.transform.position.x, -4, 4);
        Assert.InRange(first.transform.position.y, 5, 6.9f);
        Run(3);
        Assert.DoesNotContain(first, Engine.objects);
        Assert.InRange(Enemies().Length, 1, 4);
    }

    [Fact]
    public void DifficultyRisesEveryFiveSecondsToAFloor()
    {
        car.gameObject.SetActive(false);
        Run(6.1f);
        Assert.Equal((7f, 0.9f), (enemy1.speed, System.MathF.Round(car_enemies.delaytimer, 3)));
        Run(80);
        Assert.InRange(car_enemies.delaytimer, 0.35f, 0.41f);
        Assert.True(Engine.Find<Renderer>().material.mainTextureOffset.y > 40);
    }

    [Fact]
    public void AnEnemyOnTheCarEndsTheGame()
    {
        Crash();
        Assert.False(car.gameObject.activeSelf || car.manager.carsound.isPlaying);
        Assert.All(ui.btns, b => Assert.True(b.gameObject.activeSelf));
        Run(2);
        Assert.Equal(("Score :1", 0f), (ui.scoretext.text, Time.timeScale));
    }

    [Fact]
    public void ScoreCountsAndStopsWhilePaused()
    {
        Run(1.6f);
        ui.Pause();
        var y = Enemies().Single().transform.position.y;
        Run(2);
        Assert.Equal(("Score :2", y), (ui.scoretext.text, Enemies().Single().transform.position.y));
        ui.Pause();
        Run(0.5f);
        Assert.Equal("Score :3", ui.scoretext.text);
    }

    [Fact]
    public void RestartMenuPlayAndExitStartAFreshGame()
    {
        Crash();
        ui.restart();
        Assert.Equal((6f, 1f, 1f), (enemy1.speed, car_enemies.delaytimer, Time.timeScale));
        Crash();
        ui.menu();
        Assert.Equal((0, 1f), (Engine.scene, Time.timeScale));
        ui.Play();
        Run(1.1f);
        Assert.Equal(("Score :1", 6.5f, true), (ui.scoretext.text, enemy1.speed, car.gameObject.activeSelf));
        ui.Exit();
        Assert.True(Application.quit);
    }
}
