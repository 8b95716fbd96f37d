/*
 * Tests drive the Endless Mode scene through Program's builders and the stub engine. Each test's
 * constructor rebuilds the scene, so every test starts with fresh objects, though static values
 * such as PlayerPrefs and Time.time carry over. A test places clones of the scene's prefabs ahead
 * of the ball, runs frames with Run or Engine.Frame, and checks positions, texts, button results
 * and pending invokes. Helpers find clones by tag and fake a lane hop by queuing one frame of
 * touch or Space input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

// The engine is static, so the tests share one class.
public class GameTests
{
    public GameTests()
    {
        Register();
        SceneManager.LoadScene("Endless Mode");
    }

    // The scene's prefab comes first.
    static GameObject[] Clones(string tag) => Engine.objects.Where(o => o.CompareTag(tag)).Skip(1).ToArray();

    /// <summary>
    /// Clones the tagged prefab at the ball's own position moved ahead along z, so the clone sits
    /// in the ball's lane; the prefab is found first because it is the earliest object with that
    /// tag.
    /// </summary>
    static GameObject Place(string tag, float ahead) =>
        Object.Instantiate(GameObject.FindGameObjectWithTag(tag), Ball.transform.position + Vector3.forward * ahead);

    // Presses Space when no finger touches.
    static float Hop(params TouchPhase[] fingers)
    {
        Input.touches.AddRange(fingers.Select(phase => new Touch(phase)));
        // Adds one Space press only when the finger list is empty; with fingers, it adds none.
        Input.keys.AddRange(Enumerable.Repeat(KeyCode.Space, fingers.Length == 0 ? 1 : 0));
        // Run(0) still runs one frame, and the engine clears the queued input at that frame's end.
        Run(0);
        return Ball.transform.position.x;
    }

    [Fact]
    public void MenuPlaysAndQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("Menu");
        buttons["quit"]();
        buttons["play"]();
        Run(0);
        Assert.True(quit);
        Assert.Equal("Score: 0", Ball.scoreText.text);
    }

    [Fact]
    public void BallRunsAndHopsLanesWithTheCameraBehind()
    {
        Run(1);
        // Sixty frames at speed 10 should cover 10 units of z.
        Assert.Equal(10, Ball.transform.position.z, 3);
        Assert.Equal(1.25f, Hop());
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        Assert.Equal(new Vector3(0, 3, Ball.transform.position.z - 5.7f), camera);
        Assert.Equal(-1.25f, Hop());
        Ball.transform.position = new Vector3();
        Assert.Equal(2.5f, Hop());
        Assert.Equal(0, Hop(TouchPhase.Began));
        Assert.Equal(0, Hop(TouchPhase.Stationary));
    }

    [Fact]
    public void CoinsSpinAndCountOnlyWhileTheBallRuns()
    {
        var coin = Place("Coins", 2);
        var far = Place("Coins", 20).transform;
        Run(1);
        Assert.Equal(90, far.eulerAngles.x, 3);
        Assert.Equal(90, far.eulerAngles.z, 3);
        // The coin 2 units ahead is reached within the second and hidden, while the far one only
        // spins.
        Assert.False(coin.activeSelf);
        Ball.movement.enabled = false;
        // A coin right on a stopped ball leaves the score at 1, the count from the first coin.
        Place("Coins", 0);
        Run(0);
        Assert.Equal("Score: 1", Ball.scoreText.text);
    }

    [Fact]
    public void ObstacleEndsTheRunAndThePopupRestartsOrLeaves()
    {
        // Not an obstacle, so the ball runs on.
        Place("Obstacle", 2).tag = "Untagged";
        Place("Coins", 4);
        Place("Coins", 6);
        Place("Obstacle", 8);
        Run(1);
        Assert.False(Ball.movement.enabled);
        Assert.True(Ball.popupCanvas.activeSelf);
        buttons["restart"]();
        Place("Coins", 2);
        Place("Obstacle", 4);
        Run(1);
        // After the restart, one coin gives score 1, the first run's 2 coins stay the highscore,
        // and the total is 2 + 1 = 3.
        Assert.Equal("Score: 1", Ball.scoreText.text);
        Assert.Equal("Highscore: 2", Ball.HighscoreText.text);
        Assert.Equal("Total Coins: 3", Ball.coinsText.text);
        buttons["menu"]();
        // The menu scene makes no object tagged Player, so the lookup gives null.
        Assert.Null(Ball);
    }

    [Fact]
    public void SpawnerRepeatsObstaclesAndCoinsWithShrinkingGaps()
    {
        Ball.movement.enabled = false;
        float gap = 0;
        Run(0);
        // Each step runs a frame just past the earliest pending invoke, so the gap read next is
        // the wait before the following spawn; this needs an invoke to be pending every time.
        for (int i = 0; i < 20; i++, Engine.Frame(gap + 0.001f))
        {
            gap = Engine.invokes[0].time - Time.time;
        }
        Assert.InRange(gap, 1.2f, 1.35f);
        // With the ball stopped, the spawner stays at (-1.25, 0, 40), so every spawned obstacle
        // and coin lands on that exact spot.
        Assert.Equal(21, Clones("Obstacle").Concat(Clones("Coins")).Count(o => o.transform.position == new Vector3(-1.25f, 0, 40)));
    }

    [Fact]
    public void RoadLaysTilesAheadOfTheBallAndDropsPassedOnes()
    {
        Run(1.55f);
        Ball.transform.position = Vector3.forward * 56;
        Run(0);
        // Expects eleven tiles at z = 15 + 40i, from 55 up to 455.
        Assert.Equal(Enumerable.Range(1, 11).Select(i => 15f + 40 * i), Clones("Tile").Select(t => t.transform.position.z));
    }
}
