/*
 * Xunit tests that drive a built scene through scripted Play steps such as "press Escape", "run
 * 2", "axis Horizontal -1" and "show", and through Click, which presses named menu buttons in
 * order. Checks then read positions, velocities, the InMenu flag and the shown text.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
    /// </summary>
    public RuleTests() => Scene.Build();

    [Fact]
    public void EscapeClosesTheSubMenuThenTheMenuDiscardingTheTable()
    {
        Play("press C", "run 2");
        Click("Stay", "Leap");
        Play("press Escape", "run 2");
        Assert.Equal(100, At("LeapMenu").y);
        Assert.True(InMenu);
        // After the first Escape the table is still listed, so only the sub-menu has closed.
        Assert.Contains("text \"Stay();\"", Play("show"));

        Play("press Escape", "run 2");
        Assert.False(InMenu);
        Assert.Equal(100, At("CommandMenu").y);
        // Reopening the menu shows no Stay(), so the second Escape threw the table away.
        Assert.DoesNotContain("Stay();", Play("press C", "run 2", "show"));
    }

    [Fact]
    public void BackspaceRemovesTheLastRowOrClosesTheSubMenu()
    {
        Play("press C", "run 2", "press Backspace", "run 2");
        // Counts the "______" cells by splitting: ten matches give eleven pieces, so Length - 1 is
        // 10.
        Assert.Equal(10, Play("show").Split("\"______\"").Length - 1);

        Click("Stay", "Bite", "Walk");
        Play("press Backspace", "run 2");
        Assert.Equal(100, At("NumberMenu").y);
        Play("press Backspace", "run 2");
        string shown = Play("show");
        Assert.Contains("Stay();", shown);
        Assert.DoesNotContain("Bite();", shown);
        Assert.True(InMenu);
    }

    [Fact]
    public void AttributeHighlightStopsAtTheEnds()
    {
        Play("press E", "run 250", "press Q", "run 2", "press UpArrow", "run 2");
        Assert.Contains("Size at (-5.00, 2.20) scale 1 sprite SelectedButton", Play("show"));
        Play("press DownArrow", "run 1", "press DownArrow", "run 1", "press DownArrow", "run 2");
        Assert.Contains("Mood at (-5.00, -0.20) scale 1 sprite SelectedButton", Play("show"));
    }

    [Fact]
    public void PlaybackGoesRowByRowThenStands()
    {
        Play("press C", "run 2");
        Click("Leap", "Right", "Leap", "Up", "Go");
        float right = -5, up = -5;
        // The dog's highest y is kept separately for the first 49 steps and for the rest, so the
        // second row's leap must rise above the first.
        for(int i = 0; i < 100; i++)
        {
            Play("run 1");
            if(i < 49)
                right = System.Math.Max(right, At("Dog").y);
            else
                up = System.Math.Max(up, At("Dog").y);
        }
        Assert.True(up > right && right > -3.4f);
        Play("run 60");
        // After a further 60 steps playback has ended and horizontal speed is zero to two
        // decimals.
        Assert.Equal(0, Velocity("Dog").x, 2);
    }

    [Fact]
    public void WhistleCancelsPlayback()
    {
        Play("press C", "run 2");
        Click("Walk", "Plus", "Plus", "Plus", "Ok", "Go");
        Play("run 10", "press E", "run 10");
        Assert.True(Velocity("Dog").x < 0);
    }

    [Fact]
    public void StayEndsFollowing()
    {
        Play("press E", "run 250", "press C", "run 2");
        Click("Stay", "Go");
        float x = At("Dog").x;
        Play("axis Horizontal -1", "run 40");
        // Holding left does not move the dog, which shows that Stay ended following.
        Assert.Equal(x, At("Dog").x, 1);
    }

    [Fact]
    public void PlayerTakesNoInputInAMenu()
    {
        Play("axis Horizontal 1", "run 10", "press C", "run 50");
        Assert.Equal(0, Velocity("Player").x, 2);
        Play("press Space", "run 5");
        Assert.Equal(-3.5f, At("Player").y, 2);
    }

    [Fact]
    public void PlayerCannotJumpInTheAir()
    {
        Play("press Space", "run 5");
        float rising = Velocity("Player").y;
        Play("press Space", "run 1");
        // The second Space, one step later, gives no new upward push.
        Assert.True(Velocity("Player").y < rising);
    }
}
