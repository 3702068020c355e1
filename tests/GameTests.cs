/*
 * Checks the menu and level scenes by driving them the way the command loop does, through Start,
 * Click, Wait and SendMessage to the Admanager, then reading objects by name. xUnit builds a new
 * instance for each test, so the constructor clears the static PlayerPrefs and reloads the menu,
 * which destroys every object left by the previous test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Start();
    }

    /// <summary>
    /// Unlike GameObject.Find, this also sees inactive objects, and it throws when no object has
    /// the name.
    /// </summary>
    static GameObject Get(string name) => Engine.Objects.First(g => g.name == name);
    static T Get<T>(string name) => Get(name).GetComponent<T>();
    static bool Shown(string name) => Get(name).activeInHierarchy;
    static string Scene => SceneManager.GetActiveScene().name;
    static Transform Level(int i) => Get("LevelParent").transform.GetChild(i);
    /// <summary>
    /// A level counts as open when its button is interactable and its Lock, child 1, is hidden.
    /// </summary>
    static bool Open(int i) => Level(i).GetComponent<Button>().interactable && !Level(i).GetChild(1).gameObject.activeInHierarchy;
    static void Send(string method, string code) => GameObject.Find("Admanager").SendMessage(method, code);

    static void InLevel()
    {
        Click("Play");
        Click("Level2");
        // The click only builds the scene; this frame lets the level's scripts run Awake and
        // Start.
        Wait(Frame);
    }

    [Fact]
    public void MenuOpensWithLevelsOneToSix()
    {
        Assert.True(Shown("Menu") && !Shown("LevelSelection"));
        Click("Play");
        var levels = Enumerable.Range(0, Levels);
        Assert.Equal(levels.Select(i => $"{i + 1}"), levels.Select(i => Level(i).GetChild(0).GetComponent<Text>().text));
        // Expects levels 1 to 6 open and 7 to 10 locked when nothing is saved.
        Assert.Equal(levels.Select(i => i < 6), levels.Select(Open));
    }

    [Fact]
    public void PlayAndBackSwitchPanels()
    {
        Click("Play");
        Assert.True(!Shown("Menu") && Shown("LevelSelection"));
        Click("Back");
        Assert.True(Shown("Menu") && !Shown("LevelSelection"));
    }

    [Fact]
    public void LevelButtonLoadsItsSceneUnlessLocked()
    {
        Click("Play");
        Click("Level7");
        // Level7 is not interactable, so Click refuses it and the menu stays loaded.
        Assert.Equal("MainMenu", Scene);
        Click("Level6");
        Assert.Equal("Level6", Scene);
    }

    [Fact]
    public void PrivacyOpensEveryLevel()
    {
        Click("Privacy");
        Click("Play");
        Assert.True(Enumerable.Range(0, Levels).All(Open));
    }

    [Fact]
    public void MenuRewardsOpenEveryLevelAndTheUnlockPanel()
    {
        Click("Play");
        Send("UnlockLevel", "4");
        Send("ShowUnlockPanel", "2");
        Wait(Frame);
        // Codes other than 1 are expected to leave the panel hidden and level 7 locked.
        Assert.False(Shown("UnlockPanel") || Open(6));
        Send("UnlockLevel", "1");
        // Code 1 stores Level99 at once; the buttons only open after the next frame.
        Assert.Equal(1, PlayerPrefs.GetInt("Level99"));
        Wait(Frame);
        Assert.True(Open(Levels - 1));
        Send("ShowUnlockPanel", "1");
        Assert.True(Shown("UnlockPanel"));
    }

    [Fact]
    public void LevelRewardsShowAndHideJumpPanelAndLoadNextLevel()
    {
        InLevel();
        // The Admanager built with the level scene is expected to have taken over Instance.
        Assert.Same(Get<Admanager>("Admanager"), Admanager.Instance);
        Send("ShowJumpPanel", "1");
        Assert.True(Shown("JumpPanel"));
        Send("UnlockLevel", "3");
        Assert.False(Shown("JumpPanel"));
        Send("UnlockLevel", "2");
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void GameManagerWritesBossTextAndClampsObstacles()
    {
        InLevel();
        Assert.Equal("宝箱\n关卡", Get<Text>("Boss").text);
        GameManager._gameManager.CurrentObstaclestoDestroy = -2;
        Wait(Frame);
        Assert.Equal(0, GameManager._gameManager.CurrentObstaclestoDestroy);
    }

    [Fact]
    public void ApplyMaterialAlternatesMaterialsDoublesRotationAndScales()
    {
        InLevel();
        var tiles = Get<ApplyMaterial>("Tiles");
        for (int i = 0, n = tiles.transform.childCount; i < n; i++)
        {
            var tile = tiles.transform.GetChild(i);
            Assert.Equal(i == 0 ? "Plain" : tiles.Mats[i % 2].name, tile.GetComponent<MeshRenderer>().materials[0].name);
            // Worked for n = 5 and r.y = 5: tile 4 gets 5, tile 3 gets 2.5, tile 2 gets 1.25, tile
            // 1 gets 0.625, and tile 0 stays 0.
            Assert.Equal(i == 0 ? 0 : tiles.r.y / (1 << (n - 1 - i)), tile.localEulerAngles.y);
            Assert.True(tile.localScale is { x: >= 0.5f and <= 1.3f, y: 1, z: >= 0.5f and <= 1.3f } && (i > 0 || tile.localScale.x == 1));
        }
    }

    [Fact]
    public void TrignometricRotationSwingsAroundTheStartAngle()
    {
        InLevel();
        var swing = Get<TrignometricRotation>("Swing");
        // After InLevel the level clock reads 0.02 s, so the expected angle is 20 + sin(0.04) ×
        // 30, about 21.20, checked to three decimals.
        Assert.Equal(20 + Mathf.Sin(Time.timeSinceLevelLoad * swing.RotationFrequency.z) * swing.AngleLimit.z, swing.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void ObstacleDetachesFadesGrowsAndIsGoneAfterHalfASecond()
    {
        InLevel();
        var obstacle = Get("Obstacle");
        var materials = obstacle.GetComponent<MeshRenderer>().materials;
        obstacle.SetActive(true);
        Wait(Frame);
        Assert.True(obstacle.transform.parent == null && !obstacle.GetComponent<Collider>().enabled);
        Assert.True(materials.All(m => m.shader == GameManager._gameManager.TochangeShader));
        Wait(0.5f);
        // A destroyed object equals null yet keeps its fields, so its scale and material alphas
        // can still be read.
        Assert.True(obstacle == null && obstacle.transform.localScale.x == 2 && materials.All(m => m.color.a == 0 && m == null));
    }

    [Fact]
    public void TreasureGrowsRisesFadesAndIsGone()
    {
        InLevel();
        var treasure = Get("Treasure");
        treasure.SetActive(true);
        Wait(0.52f);
        Assert.True(treasure == null && treasure.transform is { localScale.x: 2, localPosition.y: 3 });
        Assert.True(treasure.GetComponent<TreasureEffect>().meshesh.All(m => m.GetComponent<MeshRenderer>().materials[0].color.a == 0));
    }
}
