/*
 * Drives the example's Scenes through the stub engine with xUnit, one 1/60 s frame at a time,
 * pressing buttons, keys and taps and reading back objects found by name or tag. The constructor
 * gives each test a fresh PlayerPrefs file and a 1920x1080 screen. Game sets up a game with the
 * tutorial done, Press presses a named button and runs a frame, and ClickAt turns a world point
 * into screen pixels, e.g. (5, 1.5) into (1500, 702).
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: one test at a time, each on a fresh PlayerPrefs file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // GetTempFileName makes an empty file, which reads as no keys, so every test starts with
        // no scores and no tutorial flag.
        PlayerPrefs.path = Path.GetTempFileName();
        Screen.width = 1920;
        Screen.height = 1080;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Scenes.Frame();
    }

    /// <summary>
    /// A missing object makes Find return null and the test fail with a NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Press(string button)
    {
        Get<Button>("Button" + button).onClick();
        Scenes.Frame();
    }

    // A game after the first, with the tutorial done.
    static void Game()
    {
        // The last test shows that without this key level 1 opens paused on the tutorial.
        PlayerPrefs.SetInt("bTuto", 0);
        Scenes.Load(1);
    }

    static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("ENEMY");

    // At 1920x1080 the camera shows 10 units of height: 108 pixels a unit around the centre.
    static void ClickAt(Vector3 world) => Input.Click(new Vector3(960 + world.x * 108, 540 + world.y * 108, 0));

    /// <summary>
    /// 1024x768 is 4:3, so the 16:9 view keeps full width and (16/9) ÷ (4/3) = 0.75 of the height,
    /// centred at y 0.125; 2520x1080 is 21:9, so it keeps full height and (16/9) ÷ (2520/1080) ≈
    /// 0.762 of the width, at x ≈ 0.119.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, 0, 0.125f, 1, 0.75f)]
    [InlineData(2520, 1080, 0.119f, 0, 0.762f, 1)]
    public void TheIntroKeepsSixteenByNineAndSkipLoadsLevelTwo(int width, int height, float x, float y, float w, float h)
    {
        Screen.width = width;
        Screen.height = height;
        Scenes.Load(0);
        Rect rect = Camera.main.rect;
        Assert.Equal(new[] { x, y, w, h }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001f);
        // Skip only sets the level; the frame in Press loads it.
        Press("Skip");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("DeathMenu"));
    }

    [Fact]
    public void ATapThrowsACircleThatKillsTheEnemiesAndFades()
    {
        Game();
        Frames(60);
        GameObject enemy = Enemies[0];
        ClickAt(enemy.transform.position);
        Scenes.Frame();
        Assert.Equal(enemy.transform.position.x, GameObject.Find("Circle(Clone)").transform.position.x, 1);
        Frames(2);
        Assert.Empty(Enemies);
        Frames(13);
        Assert.Null(GameObject.Find("Circle(Clone)"));
    }

    [Fact]
    public void PauseFreezesTimeAndTaps()
    {
        Game();
        Press("Pause");
        Vector3 at = Enemies[0].transform.position;
        ClickAt(at);
        Frames(10);
        Assert.Null(GameObject.Find("Circle(Clone)"));
        // The enemy has not moved in 10 frames while paused.
        Assert.Equal(at.x, Enemies[0].transform.position.x);
        Press("Pause");
        ClickAt(at);
        Scenes.Frame();
        Assert.NotNull(GameObject.Find("Circle(Clone)"));
        Assert.True(Enemies[0].transform.position.x < at.x);
    }

    [Fact]
    public void FiveCirclesBreakAWall()
    {
        Game();
        GameObject[] walls = GameObject.FindGameObjectsWithTag("WALL");
        for (int i = 1; i <= 5; i++)
        {
            // Four circles leave 20 of 100 life, so each takes 20 and the fifth brings it to 0.
            if (i == 5) Assert.Equal(20, walls[0].GetComponent<WallManager>().iLife);
            ClickAt(walls[0].transform.position);
            // Twenty frames let each circle finish before the next tap.
            Frames(20);
        }
        // The stub's == counts a destroyed object as null; Assert.Null would look at the
        // reference, which is not null.
        Assert.True(walls[0] == null);
        Assert.Equal(100, walls[1].GetComponent<WallManager>().iLife);
    }

    [Fact]
    public void AKillScoresTheMultiplierTicksTheComboAndLeavesAPyramid()
    {
        Game();
        ComboManager combo = Get<ComboManager>("Combo");
        Input.Press(KeyCode.B);
        Frames(30);
        Assert.Equal(2, combo.ComboStateMultiplier);
        GameObject enemy = Enemies[0];
        float x = enemy.transform.position.x;
        enemy.GetComponent<EntityAnimation>().bDeath = true;
        Scenes.Frame();
        // A score of 0 plus the multiplier 2.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentScore"));
        // The kill set CurrentComboTimer back above 1.9.
        Assert.True(combo.CurrentComboTimer > 1.9f);
        Assert.True(enemy == null);
        Assert.Equal(x, GameObject.FindGameObjectWithTag("PYRAMIDE").transform.position.x, 2);
    }

    [Fact]
    public void EverySecondKillRaisesTheComboToEightAndTwoIdleSecondsResetIt()
    {
        Game();
        ComboManager combo = Get<ComboManager>("Combo");
        List<int> multipliers = new List<int>();
        for (int kill = 1; kill <= 18; kill++)
        {
            // Kills are ticked directly, two a frame, and the multiplier is read after each pair.
            combo.TickCombo();
            if (kill % 2 == 0)
            {
                Scenes.Frame();
                multipliers.Add(combo.ComboStateMultiplier);
            }
        }
        Assert.Equal(new[] { 2, 2, 3, 3, 5, 5, 10, 10, 10 }, multipliers);
        Assert.Equal(8, combo.ComboState);
        HashSet<string> sprites = new HashSet<string>();
        for (int i = 0; i < 12; i++)
        {
            Scenes.Frame();
            sprites.Add(combo.GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Equal(new HashSet<string> { "combo14", "combo15" }, sprites);
        // 120 frames are two idle seconds, which reset the combo to 0.
        Frames(120);
        Assert.Equal(0, combo.ComboState);
        Input.Press(KeyCode.B);
        Scenes.Frame();
        Assert.Equal(1, combo.ComboState);
    }

    [Fact]
    public void EnemiesHurtTheHouseAndItsEndSavesTheBestScore()
    {
        Game();
        // This one kill is the only score, so the best score ends at 1.
        Enemies[0].GetComponent<EntityAnimation>().bDeath = true;
        Transform gui = GameObject.Find("GUI").transform;
        Dictionary<float, string> seen = new Dictionary<float, string>();
        // 3000 frames, or 50 seconds, cap the wait; it ends once the house falls and level 2 is
        // asked for.
        for (int i = 0; i < 3000 && Application.loadedLevel == 1; i++)
        {
            // Engine.Update rather than Scenes.Frame, so level 2 is not built and the level 1
            // objects read below are still there after the house falls.
            Engine.Update(1 / 60f);
            seen[GameObject.Find("Player").GetComponent<PlayerManager>().GetHouseLife()] =
                gui.Find("PyramideLife").GetComponent<Image>().sprite.name + " " + gui.Find("CercleBlanc").GetComponent<Image>().fillAmount;
        }
        // Each enemy takes 10 life; the fill is life / 100 and the picture steps down every 20,
        // e.g. 70 shows life80.
        Assert.Equal(new Dictionary<float, string> {
            { 100, "life100 1" }, { 90, "life100 0.9" }, { 80, "life80 0.8" }, { 70, "life80 0.7" }, { 60, "life60 0.6" }, { 50, "life60 0.5" },
            { 40, "life40 0.4" }, { 30, "life40 0.3" }, { 20, "life20 0.2" }, { 10, "life20 0.1" }, { 0, "life0 0" } }, seen);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void TheFirstGameShowsTheTutorialPausedAndALaterOneSkipsIt()
    {
        Scenes.Load(1);
        Assert.True(Get<GUIManager>("GUI").GetPause());
        Assert.NotNull(GameObject.Find("Tuto1"));
        Press("Tuto");
        Assert.Null(GameObject.Find("Tuto1"));
        Assert.NotNull(GameObject.Find("Tuto2"));
        Press("Tuto2");
        Assert.Null(GameObject.Find("Tuto2"));
        Assert.False(Get<GUIManager>("GUI").GetPause());
        // Finishing the tutorial is remembered, so the next game starts unpaused.
        Scenes.Load(1);
        Assert.False(Get<GUIManager>("GUI").GetPause());
        Assert.Null(GameObject.Find("ButtonTuto"));
    }

    [Fact]
    public void WavesOfEnemiesWalkToTheHouse()
    {
        Game();
        Frames(10);
        Assert.Equal(6, Enemies.Length);
        float x = Enemies[0].transform.position.x;
        Frames(60);
        // 60 frames of 1/60 s at fSpeed 1 walk the enemy one unit left.
        Assert.Equal(x - 1, Enemies[0].transform.position.x, 2);
        Frames(8 * 60);
        // Six enemies have reached the house: 100 − 6 × 10 = 40.
        Assert.Equal(40, Get<PlayerManager>("Player").GetHouseLife());
        Frames(3 * 60);
        Assert.NotEmpty(Enemies);
    }

    [Fact]
    public void TheCrocoEatsAPyramideAndItsAttackKillsEnemiesNearTheHouse()
    {
        Game();
        IA_Croco croco = Get<IA_Croco>("Croco");
        // z is set to 1 so the end can check that the attack leaves it.
        croco.transform.position = new Vector3(-4, -2, 1);
        Enemies[0].GetComponent<EntityAnimation>().bDeath = true;
        for (int i = 0; i < 1500 && croco.iPyramideEaten == 0; i++) Scenes.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("PYRAMIDE"));
        // Eating one pyramid grows the croco from 0.3 to 0.35.
        Assert.Equal(0.35f, croco.transform.localScale.x, 3);
        Scenes.Frame();
        int score = PlayerPrefs.GetInt("CurrentScore");
        Press("Croco");
        Frames(30);
        Assert.True(PlayerPrefs.GetInt("CurrentScore") > score);
        Assert.Equal(0, croco.iPyramideEaten);
        Assert.Equal(0.3f, croco.transform.localScale.x, 2);
        Assert.Equal(1, croco.transform.position.z);
        Scenes.Frame();
        Assert.Null(GameObject.Find("ButtonCroco"));
    }

    [Fact]
    public void TheMapFadesOutAndBack()
    {
        Game();
        SpriteRenderer map = Get<SpriteRenderer>("Map");
        Frames(100);
        // The map's alpha is near 0 after 100 frames and near 1 after 200.
        Assert.Equal(0, map.color.a, 1);
        Frames(100);
        Assert.Equal(1, map.color.a, 1);
    }

    [Fact]
    public void TheDeathMenuShowsTheScoresAndLeadsToTheMenuOrAReplay()
    {
        PlayerPrefs.SetInt("CurrentScore", 7);
        PlayerPrefs.SetInt("BestScore", 9);
        PlayerPrefs.SetInt("PlayIntro", 1);
        Scenes.Load(2);
        Assert.Equal("7", Get<Text>("CurrentScore").text);
        Assert.Equal("9", Get<Text>("BestScore").text);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayIntro"));
        Press("Menu");
        Assert.Equal(0, Application.loadedLevel);
        Scenes.Load(2);
        Press("Replay");
        Assert.Equal(1, Application.loadedLevel);
    }
}
