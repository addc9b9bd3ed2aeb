// The start, in the engine's place: builds the scenes as their files would, runs frames, reads commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Loads scene 0 through Engine, then loops: prints the state, reads one line and acts on it,
    /// until Application.quit is set or input ends.
    /// </summary>
    public static void Main()
    {
        Engine.build = Build;
        Engine.Load(0);
        while (!Application.quit)
        {
            Console.WriteLine(Show());
            // RemoveEmptyEntries lets extra spaces pass; null means standard input has ended,
            // which ends the program.
            var words = Console.ReadLine()?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words == null)
            {
                return;
            }
            // The number is the last word; if it does not parse, x stays 0, so "tilt abc" sets a
            // tilt of 0.
            float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out var x);
            // Only two-word commands reach a case; any other count prints the help text.
            switch (words.Length == 2 ? words[0] : "")
            {
                case "tilt":
                    Input.acceleration = new Vector3(x, 0, 0);
                    break;
                case "touch":
                    // The touch lasts exactly one 0.02-second frame and is then removed, so no
                    // later frame sees it.
                    Input.touches.Add(new Touch { position = new Vector2(x, 0), phase = TouchPhase.Began });
                    Engine.Frame(0.02f);
                    Input.touches.Clear();
                    break;
                case "run":
                    // Seconds become whole frames by rounding: run 1 gives 50 frames, while run
                    // 0.01 gives none, as Math.Round takes 0.5 to the even 0.
                    for (var i = 0; i < Math.Round(x / 0.02f); i++)
                    {
                        Engine.Frame(0.02f);
                    }
                    break;
                // The guard calls Click; when no script has the method, the case fails and the
                // help text is printed.
                case "click" when Click(words[1]):
                    break;
                default:
                    Console.WriteLine("commands: tilt X | touch X | click METHOD | run SECONDS");
                    break;
            }
        }
    }

    // A button press: that public method on the scene's script that has it.
    static bool Click(string method)
    {
        // DeclaredOnly limits the search to methods the script's own class declares, so inherited
        // members such as InvokeRepeating are never matched.
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // Inactive objects are searched too; the first script in Engine.objects order that has the
        // method wins.
        var script = Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method, flags) != null);
        script?.GetType().GetMethod(method).Invoke(script, null);
        return script != null;
    }

    /// <summary>
    /// Scene 0 holds only the pausemathod object; any other scene number builds the full road
    /// scene.
    /// </summary>
    public static void Build(int scene)
    {
        var ui = Add().AddComponent<pausemathod>();
        if (scene == 0)
        {
            return;
        }
        ui.scoretext = Add().AddComponent<Text>();
        ui.scoretext.text = "Score :0";
        // The game-over buttons, hidden until a crash.
        ui.btns = new[] { Add().AddComponent<Button>(), Add().AddComponent<Button>() };
        Array.ForEach(ui.btns, b => b.gameObject.SetActive(false));
        // Add(-3, 1, 2) puts the car at y -3 with a 1 by 2 box.
        var car = Add(-3, 1, 2).AddComponent<carmoving>();
        car.gameObject.AddComponent<Rigidbody2D>();
        car.manager = Add().AddComponent<audiomanager>();
        car.manager.carsound = car.manager.gameObject.AddComponent<AudioSource>();
        car.ui = ui;
        car.carspeed = 5;
        // As wide as the spawner's maxpos, 4.
        car.maxXpostion = car.maxYpostion = 4;
        // Four enemy prefabs, out of the scene; their art is not here.
        var enemy = Add(0, 1, 2);
        // Outside Engine.objects the prefab gets no frames and no collisions; it only serves as
        // the original that Object.Instantiate copies.
        Engine.objects.Remove(enemy);
        // Tag "1" is how Show and the tests count enemies.
        enemy.tag = "1";
        enemy.AddComponent<enemy1>();
        Add(7).AddComponent<car_enemies>().obj = new[] { enemy, enemy, enemy, enemy };
        // A 20-wide, 1-tall box at y -9, below the car at -3.
        Add(-9, 20, 1).AddComponent<destroyer>();
        var track = Add();
        // Show reads the first Renderer found, so this one must stay the only Renderer in the
        // scene.
        track.AddComponent<Renderer>();
        track.AddComponent<trackrunning>().speed = 0.5f;
    }

    /// <summary>
    /// A width of 0, the default, adds no collider, so Engine.Overlap never pairs the object.
    /// </summary>
    static GameObject Add(float y = 0, float width = 0, float height = 0)
    {
        var g = new GameObject();
        g.transform.position = new Vector3(0, y, 0);
        if (width > 0)
        {
            g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        Engine.objects.Add(g);
        return g;
    }

    static string Show()
    {
        // Both are null in scene 0, which prints only the scene and time scale.
        var (ui, car) = (Engine.Find<pausemathod>(), Engine.Find<carmoving>());
        var p = car?.transform.position;
        return $"scene {Engine.scene} | time scale {Time.timeScale}" + (car == null ? "" : $" | {ui.scoretext.text} | car "
            + (car.gameObject.activeSelf ? $"x={p?.x:0.00} y={p?.y:0.00}" : "crashed") + $" | sound {(car.manager.carsound.isPlaying ? "on" : "off")}"
            + $" | enemies {Engine.objects.Count(o => o.tag == "1")} | speed {enemy1.speed} delay {car_enemies.delaytimer:0.00}"
            + $" | track {Engine.Find<Renderer>().material.mainTextureOffset.y:0.00} | buttons {(ui.btns[0].gameObject.activeSelf ? "shown" : "hidden")}");
    }
}
