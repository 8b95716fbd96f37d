// The start: builds the scenes as the editor's scene files would, and runs frames on typed commands.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // The buttons answer only while their panel is active.
    public static Dictionary<string, Action> buttons;
    /// <summary>
    /// Set by whichever scene builder ran last: the menu object itself, or the hidden popup of the
    /// endless scene. Main reads its activeSelf both to decide whether a typed button name answers
    /// and whether the button list is printed.
    /// </summary>
    static GameObject panel;

    /// <summary>
    /// Searched again on every read, so it follows scene loads; it is null in the menu scene, where
    /// no object has the Player tag.
    /// </summary>
    public static BallCollision Ball => GameObject.FindGameObjectWithTag("Player")?.GetComponent<BallCollision>();

    public static void Register()
    {
        SceneManager.scenes["Menu"] = () =>
        {
            // The menu object is its own panel and stays active, so play and quit always answer
            // there.
            var menu = (panel = new GameObject("Menu")).AddComponent<MainMenu>();
            buttons = new() { ["play"] = menu.PlayGame, ["quit"] = menu.QuitGame };
        };
        SceneManager.scenes["Endless Mode"] = EndlessMode;
    }

    static void EndlessMode()
    {
        var obstacle = Prefab("Obstacle");
        obstacle.AddComponent<Collider>();
        var coin = Prefab("Coins");
        coin.AddComponent<Collider>().isTrigger = true;
        coin.AddComponent<CoinRotator>();

        // Starts in the left lane at x = -1.25.
        var ball = new GameObject("Ball") { tag = "Player", transform = { position = new(-1.25f, 0, 0) } };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        var collision = ball.AddComponent<BallCollision>();
        collision.movement = ball.AddComponent<BallMovement>();
        // The tests expect 10 units of z after one second at this speed.
        collision.movement.Speed = 10;
        // The hit, coin and move sounds, in that order.
        for (int i = 0; i < 3; i++)
        {
            ball.AddComponent<AudioSource>();
        }
        collision.trail = ball.AddComponent<TrailRenderer>();
        collision.scoreText = new GameObject("Score").AddComponent<Text>();
        collision.HighscoreText = new GameObject("Highscore").AddComponent<Text>();
        collision.coinsText = new GameObject("Total Coins").AddComponent<Text>();
        (panel = collision.popupCanvas = new GameObject("Popup")).SetActive(false);
        var restart = panel.AddComponent<Restart>();
        buttons = new() { ["restart"] = restart.RestartGame, ["menu"] = restart.MainMenu };

        var camera = new GameObject("Camera") { tag = "MainCamera", transform = { position = new(0, 3, -6) } };
        camera.AddComponent<CameraMovement>().player = ball;

        var spawner = new GameObject("Obstacle Spawner") { transform = { position = new(-1.25f, 0, 40) } };
        // SetParent keeps the world position, so the spawner keeps a local offset of (0, 0, 40)
        // and stays 40 units ahead of the ball as it runs.
        spawner.transform.SetParent(ball.transform);
        spawner.AddComponent<SpawnScript>().obj = new[] { obstacle, coin };
        new GameObject("Road").AddComponent<spawn>().tilePrefabs = new[] { Prefab("Tile") };
    }

    // Prefabs wait far below the road.
    static GameObject Prefab(string tag) => new GameObject(tag) { tag = tag, transform = { position = new(0, -1000, 0) } };

    // Frames of 1/60 s, one at least.
    public static void Run(float seconds)
    {
        // For example, 0.1 s gives 6 frames, 1.55 s gives 93, and 0 still gives one frame.
        for (int frame = 0; frame < Math.Max(1, MathF.Round(seconds * 60)); frame++)
        {
            Engine.Frame(1 / 60f);
        }
    }

    public static void Main()
    {
        // Makes the quit button end the process.
        Application.quitting += () => Environment.Exit(0);
        Register();
        SceneManager.LoadScene("Menu");
        // The first pass shows the menu.
        for (string line = "wait 0"; line != null; line = Console.ReadLine())
        {
            // Any line runs 0.1 s; a wait whose number does not parse leaves seconds at 0, which
            // still runs one frame.
            float seconds = 0.1f;
            if (line == "space")
            {
                // The engine clears input at the end of each frame, so a press lasts only the
                // first frame of the run.
                Input.keys.Add(KeyCode.Space);
            }
            else if (line == "tap")
            {
                Input.touches.Add(new Touch(TouchPhase.Began));
            }
            else if (panel.activeSelf && buttons.ContainsKey(line))
            {
                buttons[line]();
            }
            else if (line.StartsWith("wait "))
            {
                float.TryParse(line[5..], out seconds);
            }
            Run(seconds);
            // Prints the ball's position and its three texts only when a ball exists, as it does
            // in the endless scene.
            var texts = Ball is { } ball ? $"Ball x {ball.transform.position.x:0.##} z {ball.transform.position.z:0.##}  {ball.scoreText.text}  {ball.HighscoreText.text}  {ball.coinsText.text}  " : "";
            Console.WriteLine((texts + (panel.activeSelf ? "Buttons: " + string.Join(", ", buttons.Keys) : "")).Trim());
        }
    }
}
