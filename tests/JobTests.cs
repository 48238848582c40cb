/*
 * Plays the game's scenes through Host and checks the resulting objects, positions, labels, sounds
 * and time scale. Each test starts with Load, which rebuilds the assets, resets the screen, time
 * scale and mouse that an earlier test may have changed, loads a scene and runs one frame. Helpers
 * find the waiting fruit, spawn prefabs, hold a fruit at a fixed height and read labels. Timings
 * are counted in frames of 0.02 seconds through Host.Run's wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the game, played through the scenes that the start builds.</summary>
public class JobTests
{
    /// <summary>
    /// LoadScene leaves Time.timeScale as it is, so without this reset a game over in an earlier
    /// test would freeze this one; the final frame runs each script's Start.
    /// </summary>
    static void Load(string scene)
    {
        Host.Setup();
        Screen.width = 1451;
        Screen.height = 1000;
        Time.timeScale = 1;
        Input.mouseHeld = false;
        SceneManager.LoadScene(scene);
        Host.Run("wait 0.02");
    }

    /// <summary>
    /// Single throws if there are none or several, and fruits from Hold match too.
    /// </summary>
    static GameObject Waiting() => Engine.Active.Single(o =>
        o.GetComponent<Rigidbody>()?.constraints.HasFlag(RigidbodyConstraints.FreezePositionY) == true);

    static int Count(string name) => Engine.Active.Count(o => o.name == name);

    static GameObject Spawn(string prefab, float x, float y) =>
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab), new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>A started fruit held at one height.</summary>
    static GameObject Hold(int id, float y)
    {
        GameObject fruit = Spawn(id.ToString(), 0, y);
        // With its height frozen the physics gives it no gravity and no pushes, so it stays where
        // the test puts it.
        fruit.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        fruit.GetComponent<colDetive>().startCounting();
        return fruit;
    }

    static UI Ui() => GameObject.Find("EventSystem").GetComponent<UI>();

    static string Label(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// At a height of 1000 pixels, one pixel is 0.01 units: the 75 pixel drag from 725 to 800 is
    /// 0.75, doubled to 1.5. The wall's inner face at 7.26, less the ID 1 fruit's radius of 0.09,
    /// gives the stop at 7.17.
    /// </summary>
    [Fact]
    public void AimFollowsTwiceTheDragAndStopsAtTheWalls()
    {
        Load("game");
        Transform fruit = Waiting().transform;
        Host.Run("down 725");
        Host.Run("move 800");
        Host.Run("move 800");
        Assert.Equal(1.5f, fruit.position.x, 2);
        Host.Run("move 1451");
        Host.Run("move 1451");
        Assert.Equal(7.17f, fruit.position.x, 2);
        // Back from the wall, the fruit moves at once.
        Host.Run("move 1300");
        Host.Run("move 1300");
        // 151 pixels back is 1.51 units, doubled to 3.02, counted from the stop at the wall rather
        // than from where the mouse went past it.
        Assert.Equal(7.17f - 3.02f, fruit.position.x, 2);
        Host.Run("move 0");
        Host.Run("move 0");
        Assert.Equal(-7.17f, fruit.position.x, 2);
    }

    /// <summary>
    /// After wait 0.36 (18 frames), the dropped fruit is the only fruit and has fallen. Five frames
    /// later a new one waits at y 4.4 with an ID from 1 to 5.
    /// </summary>
    [Fact]
    public void DropLetsTheFruitFallAndTheNextWaitsAfterPointFourSeconds()
    {
        Load("game");
        GameObject first = Waiting();
        Host.Run("down 725");
        Host.Run("up");
        Host.Run("wait 0.36");
        Assert.Equal(1, Engine.Active.Count(o => o.GetComponent<colDetive>() != null));
        Assert.True(first.transform.position.y < 4f);
        Host.Run("wait 0.1");
        GameObject next = Waiting();
        Assert.NotSame(first, next);
        Assert.Equal(new Vector3(0, 4.4f, 0), next.transform.position);
        Assert.InRange(next.GetComponent<colDetive>().ID, 1, 5);
    }

    /// <summary>
    /// A press and release with no move drops the next fruit at x 0, even though the previous drop
    /// was aimed off-centre.
    /// </summary>
    [Fact]
    public void TapDropsTheNextFruitWhereItWaits()
    {
        Load("game");
        Host.Run("down 725");
        Host.Run("move 1000");
        Host.Run("move 1000");
        Host.Run("up");
        Host.Run("wait 0.5");
        GameObject next = Waiting();
        Host.Run("down 725");
        Host.Run("up");
        Assert.Equal(0f, next.transform.position.x, 2);
    }

    /// <summary>
    /// Falling from 4.4 to the floor's top at -4.5 takes about 1.3 seconds at 9.81. Moving the
    /// fruit to -3 makes it land a second time, and that landing must play nothing.
    /// </summary>
    [Fact]
    public void FirstFloorContactPlaysTheGroundClipOnce()
    {
        Load("game");
        GameObject fruit = Waiting();
        Host.Run("down 725");
        Host.Run("up");
        Assert.Contains("played: ground", Host.Run("wait 1.5"));
        fruit.transform.position = new Vector3(0, -3, 0);
        Assert.DoesNotContain("played", Host.Run("wait 1"));
    }

    /// <summary>
    /// The ID 1 pair is 0.1 apart with radii of 0.09, so they overlap at once and merge in the
    /// first frame into an ID 2 at x 0, with juice1 at z -5 at its height. The ID 11 pair, 1 apart
    /// with radii of 1.08, also overlaps but is still two after a second. The one 1(Clone) left is
    /// the waiting fruit.
    /// </summary>
    [Fact]
    public void TwoFruitsOfOneSizeMergeIntoTheNextAtTheirMidpoint()
    {
        Load("game");
        Spawn("1", -0.05f, 0);
        Spawn("1", 0.05f, 0);
        Spawn("11", 4, -3);
        Spawn("11", 5, -3);
        Assert.Contains("played: compound", Host.Run("wait 0.02"));
        Assert.Equal(1, Count("1(Clone)"));
        Assert.Equal(0f, GameObject.Find("2(Clone)").transform.position.x, 3);
        Assert.Equal(new Vector3(0, GameObject.Find("2(Clone)").transform.position.y, -5), GameObject.Find("juice1(Clone)").transform.position);
        Host.Run("wait 1");
        Assert.Equal(2, Count("11(Clone)"));
        Assert.Equal(1, Count("2(Clone)"));
    }

    /// <summary>
    /// Merging the 1s and then the 2s adds 1 and 2, so the label shows 3.
    /// </summary>
    [Fact]
    public void MergesAddTheMergedIdsPointsToTheScoreLabel()
    {
        Load("game");
        Spawn("1", -0.05f, 0);
        Spawn("1", 0.05f, 0);
        Spawn("2", 3, 0);
        Spawn("2", 3.1f, 0);
        Host.Run("wait 0.02");
        Assert.Equal("叁分", Label("Canvas/score"));
    }

    [Fact]
    public void ScoreIsWrittenInFormalNumerals()
    {
        Load("game");
        UI ui = Ui();
        (int add, string shown)[] steps = { (0, "零分"), (105, "壹佰零伍分"), (195, "叁佰分"), (705, "壹仟零伍分"), (45, "壹仟零伍拾分") };
        foreach ((int add, string shown) in steps)
        {
            ui.addScore(add);
            Assert.Equal(shown, Label("Canvas/score"));
        }
    }

    /// <summary>
    /// The fruit held at 2.5 is above the line at 2.2. The line stays hidden until some time
    /// between 0.7 and 0.9 seconds. After the fruit drops to 0, it stays for between 0.9 and 1.1
    /// seconds more.
    /// </summary>
    [Fact]
    public void WarningLineShowsAndStaysAboutASecondAfterTheLastCall()
    {
        Load("game");
        GameObject fruit = Hold(1, 2.5f);
        Host.Run("wait 0.7");
        Assert.Null(GameObject.Find("line"));
        Host.Run("wait 0.2");
        Assert.NotNull(GameObject.Find("line"));
        fruit.transform.position = new Vector3(0, 0, 0);
        Host.Run("wait 0.9");
        Assert.NotNull(GameObject.Find("line"));
        Host.Run("wait 0.2");
        Assert.Null(GameObject.Find("line"));
    }

    /// <summary>
    /// Each stay at 3.5 lasts 2.9 seconds, under three, and one frame at 0 restarts the count, so
    /// the panel appears only after a further 0.2 seconds.
    /// </summary>
    [Fact]
    public void ThreeSecondsAboveTheLimitEndTheGameAndStopTime()
    {
        Load("game");
        Ui().addScore(1005);
        GameObject fruit = Hold(5, 3.5f);
        Host.Run("wait 2.9");
        // Dropping below the limit starts the count again.
        fruit.transform.position = new Vector3(0, 0, 0);
        Host.Run("wait 0.02");
        fruit.transform.position = new Vector3(0, 3.5f, 0);
        Host.Run("wait 2.9");
        Assert.Null(GameObject.Find("gameOverPanel"));
        Host.Run("wait 0.2");
        Assert.Equal("最終得分:壹仟零伍", Label("Canvas/gameOverPanel/finalScore"));
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Clicking start loads the game scene, so the start button is gone. After the game over sets
    /// timeScale to 0, restart loads a fresh scene with timeScale back at 1 and a fruit waiting at
    /// the top; addScore(0) redraws the label, showing the total back at zero.
    /// </summary>
    [Fact]
    public void SceneButtonStartsTheGameAndRestartsIt()
    {
        Load("start");
        Host.Run("click Canvas/start");
        Assert.Null(GameObject.Find("Canvas/start"));
        Ui().addScore(3);
        Hold(5, 3.5f);
        Host.Run("wait 3.2");
        Assert.Equal(0, Time.timeScale);
        Host.Run("click Canvas/gameOverPanel/restart");
        Assert.Null(GameObject.Find("gameOverPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, 4.4f, 0), Waiting().transform.position);
        Ui().addScore(0);
        Assert.Equal("零分", Label("Canvas/score"));
    }

    [Fact]
    public void LayoutFollowsTheAspectRatio()
    {
        Load("game");
        Screen.width = 2000;
        // warning shows the line, which Find would not return while it is hidden; the two frames
        // let the layout follow the new width.
        Ui().warning();
        Host.Run("wait 0.04");
        // k is the new aspect of 2 divided by 1.4514768, about 1.378; each expected scale and wall
        // position is a base value times k.
        float k = 2000f / 1000 / 1.4514768f;
        Assert.Equal(15.16186f * k, GameObject.Find("background").transform.localScale.x, 3);
        Assert.Equal(14.5f * k, GameObject.Find("border1").transform.localScale.x, 3);
        Assert.Equal(-7.760732f * k, GameObject.Find("border2").transform.position.x, 3);
        Assert.Equal(7.760732f * k, GameObject.Find("border3").transform.position.x, 3);
        Assert.Equal(k, GameObject.Find("border3").transform.localScale.x, 3);
        Assert.Equal(15f * k, GameObject.Find("line").transform.localScale.x, 3);
    }

    [Fact]
    public void PulsingButtonSwingsBetweenPointNineFiveAndOnePointOhFive()
    {
        Load("start");
        Transform button = GameObject.Find("Canvas/start").transform;
        // 300 frames are 6 seconds of pulsing; the smallest and largest scales seen must be 0.95
        // and 1.05.
        float[] scales = Enumerable.Range(0, 300).Select(_ => { Engine.Step(); return button.localScale.x; }).ToArray();
        Assert.Equal(0.95f, scales.Min(), 3);
        Assert.Equal(1.05f, scales.Max(), 3);
    }

    [Fact]
    public void SplashRemovesItselfAfterPointFourSeconds()
    {
        Load("game");
        Spawn("juice3", 0, 0);
        // The splash is still there after 18 frames and gone 5 frames later, so it lasts between
        // 0.36 and 0.46 seconds.
        Host.Run("wait 0.36");
        Assert.NotNull(GameObject.Find("juice3(Clone)"));
        Host.Run("wait 0.1");
        Assert.Null(GameObject.Find("juice3(Clone)"));
    }

    [Fact]
    public void TrailHoversAboveItsParentSwayingAndGoesAfterFourSeconds()
    {
        Load("game");
        Transform fruit = Waiting().transform;
        Transform trail = GameObject.Find("1(Clone)/trail").transform;
        // The first waiting fruit is the ID 1 clone, so R is 0.09, half its size of 0.18.
        float r = trail.GetComponent<trailScript>().R;
        Host.Run("wait 0.02");
        Assert.Equal(0.1f * r * Mathf.Sin(4.4f * 4), trail.position.x - fruit.position.x, 4);
        Assert.Equal(4.4f + r, trail.position.y, 4);
        // About 3.9 seconds after the scene loads the trail is still there; by about 4.1 it has
        // been removed, while its fruit remains.
        Host.Run("wait 3.86");
        Assert.NotNull(GameObject.Find("1(Clone)/trail"));
        Host.Run("wait 0.2");
        Assert.Null(GameObject.Find("1(Clone)/trail"));
        Assert.NotNull(GameObject.Find("1(Clone)"));
    }
}
