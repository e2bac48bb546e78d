/*
 * Each test rebuilds the scene, drives it with the same lines Program.Run reads, and checks
 * positions, velocities and the text printed by show. Play feeds lines and returns what they
 * printed, and Click adds two frames after each button. At, Velocity and InMenu find objects by
 * name, so they throw if the object is gone or inactive.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the engine are one for the whole process, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/jobs.md, played through the example's scene and its input lines.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts on a freshly built scene.
    /// </summary>
    public JobTests() => Scene.Build();

    internal static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach(string line in lines)
            Program.Run(line, output);
        return output.ToString();
    }

    // Clicks the buttons in turn, two frames apart, as a sub-menu moves into view on the frame after it opens.
    internal static string Click(params string[] buttons) => Play(buttons.SelectMany(b => new[] { "click " + b, "run 2" }).ToArray());

    internal static Vector3 At(string name) => GameObject.Find(name).transform.position;

    internal static Vector2 Velocity(string name) => GameObject.Find(name).GetComponent<Rigidbody2D>().velocity;

    internal static bool InMenu => GameObject.Find("Player").GetComponent<Player>().inMenu;

    [Fact]
    public void RunAndJump()
    {
        Play("axis Horizontal 1", "run 20");
        // The last argument rounds both values to two decimal places before comparing.
        Assert.Equal(6.25f, Velocity("Player").x, 2);

        Play("press Space", "run 10");
        // The player rests at y -3.5, so a y above -3.2 means it has left the ground.
        Assert.True(At("Player").y > -3.2f);
    }

    [Fact]
    public void WhistleBringsTheDogOverTheBlock()
    {
        string shown = Play("press E", "run 1", "show");
        Assert.Contains("text \"Follow();\"", shown);
        Assert.Contains("sounds: Whistle\n", shown.Replace("\r", ""));
        Assert.Equal(At("Player").x + 1.5f, At("Whistle(Clone)").x, 2);
        Assert.Contains("alpha 0.88", Play("run 35", "show"));
        Assert.DoesNotContain("Follow();", Play("run 35", "show"));

        float highest = At("Dog").y;
        // The peak is tracked frame by frame, as only the highest point shows the climb. A y above
        // -3 is more than half a unit over the dog's resting y of -3.5.
        for(int i = 0; i < 200; i++)
        {
            Play("run 1");
            highest = System.Math.Max(highest, At("Dog").y);
        }
        Assert.True(highest > -3);
        Assert.InRange(At("Dog").x - At("Player").x, 0, 1.5f);
        Assert.Equal(0, Velocity("Dog").x, 2);

        Play("axis Horizontal -1", "run 40");
        Assert.True(At("Dog").x < -6.5f);
    }

    [Fact]
    public void WriteCommands()
    {
        Play("press C", "run 2");
        Assert.True(InMenu);
        Assert.Equal(-5, At("CommandMenu").x);
        Assert.Equal(0, At("CommandMenu").y);

        Click("Walk", "Plus", "Plus", "Ok", "Run", "Ok", "Leap", "Up", "Leap", "Right", "Stay", "Bite");
        string shown = Play("show");
        foreach(string row in new[] { "Walk(2);", "Run(2);", "Leap(Up);", "Leap(Right);", "Stay();", "Bite();", "______" })
            Assert.Contains($"text \"{row}\"", shown);
        // Six commands fill Line0 to Line5, so the arrow stands at Line6, the next row.
        Assert.Equal(At("Line6").y, At("Arrow").y);
    }

    [Fact]
    public void SendAndPlayBack()
    {
        Play("press C", "run 2");
        Click("Walk", "Plus", "Ok", "Bite");
        string shown = Play("click Go", "run 1", "show");
        Assert.False(InMenu);
        Assert.Contains("text \"Command();\" size 18", shown);
        Assert.Contains("sounds: Whistle2\n", shown.Replace("\r", ""));

        Play("run 25");
        Assert.Equal(4, Velocity("Dog").x, 2);
        Play("run 40");
        // Find skips inactive and removed objects, so null means the enemy is no longer live.
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void SetTheDogsSize()
    {
        Play("press E", "run 250");
        Assert.Contains("QuestionMark", Play("show"));

        Play("press Q", "run 2", "press Return", "run 2", "press RightArrow", "run 1", "press RightArrow", "run 2");
        // An x of 3.40 is -1 + 2.2 * 2, the third choice's place; its sprite marks it as the
        // selected one.
        Assert.Contains("Choice3 at (3.40, 2.20) scale 1 sprite SelectedButton", Play("show"));
        Play("press Return", "run 2");
        Assert.Equal(20, GameObject.Find("Dog").transform.localScale.x);
        Assert.Contains("text \"large;\"", Play("show"));

        Play("press Return", "run 2", "press Escape", "run 2");
        // A y of 10 is 10 above the camera, beyond the view's half-height of 5, so the sub-menu is
        // out of sight.
        Assert.Equal(10, At("SubMenu").y);
        Assert.True(InMenu);
        Play("press Escape", "run 2");
        Assert.False(InMenu);
        Assert.Equal(10, At("DogAttributes").y);
    }
}
