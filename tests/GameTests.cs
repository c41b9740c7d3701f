/*
 * Drives the whole game through Program.Start and the text commands passed to Program.Do, then
 * checks the objects, physics, UI and static counters that result. Test parallelization is turned
 * off for the assembly because the tests share static state: MapLoader.mapField, the
 * ReferenceObject counters and MapProgress, and whatever Host holds. The helpers Open, DataWith,
 * Named and Alpha start a scene, supply a custom map file, find every object with a name, and read
 * a UI alpha. Counters are read before acting, so values left by earlier tests do not break the
 * checks.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start joins it: its scene builder, its frames and its typed commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Uses the test output directory as the data root and runs 0.1 seconds of frames before
    /// looking up the player object named PlayerSubstance.
    /// </summary>
    static GameObject Open(string scene)
    {
        Program.Start(scene, System.AppContext.BaseDirectory);
        Program.Do("wait 0.1");
        return GameObject.Find("PlayerSubstance");
    }

    /// <summary>
    /// Each call makes a new temp folder, so tests never share a map file. The returned root is
    /// meant for Program.Start's second argument, with the map placed under StreamingAssets.
    /// </summary>
    static string DataWith(string mapFile, string text)
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(data + "/StreamingAssets");
        File.WriteAllText(data + "/StreamingAssets/" + mapFile, text);
        return data;
    }

    /// <summary>
    /// Unlike GameObject.Find, which returns one object, this returns every match by exact name,
    /// which is needed to count clones.
    /// </summary>
    static GameObject[] Named(string name)
    {
        return Host.Objects().Where(thing => thing.name == name).ToArray();
    }

    [Fact]
    public void StageIsBuiltFromItsMapFile()
    {
        Open("map_01");
        // The count of 14 includes Stage's own Transform, because GetComponentsInChildren also
        // returns the parent's component.
        Assert.Equal(14, GameObject.Find("Stage").GetComponentsInChildren<Transform>().Length);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Obstacle(Clone)").transform.position);
        Assert.All(Named("GOAL(Clone)"), goal => Assert.Equal(110, goal.transform.position.x));
        Assert.Equal(5, Named("GOAL(Clone)").Length);
    }

    [Fact]
    public void MapRules_NonNumberLeavesItsCellEmpty_Code13AloneSitsAtZ10()
    {
        // The row "x,13,2" is expected to give column 0 the value 0 because "x" is not a number,
        // to place a Gun at x 10 and z 10, and to place an Obstacle at x 20 and z 0.
        Program.Start("map_03", DataWith("map_03.txt", "x,13,2\n"));
        Assert.Equal(0, MapLoader.mapField[0, 0]);
        Assert.Equal(new Vector3(10, 0, 10), GameObject.Find("Gun(Clone)").transform.position);
        Assert.Equal(new Vector3(20, 0, 0), GameObject.Find("Obstacle(Clone)").transform.position);
    }

    [Fact]
    public void EditorWebPlayerAndAndroidReadersReadTheMap()
    {
        Open("map_01");
        MapLoader loader = (MapLoader)Object.FindObjectOfType(typeof(MapLoader));
        // mapField is cleared before each reader runs, so each assertion shows what that reader
        // filled in and not what was left from before.
        MapLoader.mapField = null;
        loader.StartCoroutine(loader.EDITOR_CSVRead());
        Assert.Equal(3, MapLoader.mapField[0, 11]);

        MapLoader.mapField = null;
        loader.WEBPLAYER_CSVRead();
        Assert.Equal(11, MapLoader.mapField[1, 5]);

        // Builds a zip named game.apk that holds assets/map_01.txt and points Application.dataPath
        // at it. The Android reader is expected to read "0,0,3" from it, giving 3 in column 2 and
        // a goal at x 20.
        string package = Path.Combine(Directory.CreateTempSubdirectory().FullName, "game.apk");
        using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
        using (StreamWriter entry = new StreamWriter(zip.CreateEntry("assets/map_01.txt").Open()))
        {
            entry.Write("0,0,3");
        }
        Application.dataPath = package;
        loader.StartCoroutine(loader.ANDROID_CSVRead_New());
        Program.Do("wait 0.02");
        Assert.Equal(3, MapLoader.mapField[0, 2]);
        Assert.Contains(Named("GOAL(Clone)"), goal => goal.transform.position.x == 20);
    }

    [Fact]
    public void ArrowKeysPushAndTiltTheRocket_DeathTurnsTheCamera()
    {
        GameObject rocket = Open("map_01");
        Rigidbody body = rocket.GetComponent<Rigidbody>();
        // The "up" command is expected to clear the x and y tilt and keep z at 5.
        rocket.transform.rotation = Quaternion.Euler(10, 50, 5);
        Program.Do("up");
        Assert.Equal(Quaternion.Euler(0, 0, 5), rocket.transform.rotation);
        Program.Do("right");
        // One "right" press is expected to give 1.28 on both x and y, and "down" is expected to
        // bring y back to 0.
        Assert.Equal(1.28f, body.velocity.y, 3);
        Assert.Equal(1.28f, body.velocity.x, 3);
        Program.Do("down");
        Assert.Equal(0f, body.velocity.y, 3);
        // Each of the three commands is expected to add one HitEffect01 clone.
        Assert.Equal(3, Named("HitEffect01(Clone)").Length);

        // Seven obstacle hits kill the player on map_01, and the camera is then expected to have
        // turned to 42 degrees on y.
        for (int hit = 0; hit < 7; hit++)
        {
            Program.Do("hit Obstacle");
        }
        Assert.Equal(42f, GameObject.Find("Main Camera").transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void SlowRocketIsPushedRightFromFiveSeconds()
    {
        Rigidbody body = Open("map_01").GetComponent<Rigidbody>();
        // These two waits bracket the five-second mark: there is no push at 4.8 seconds and a 1.28
        // push at 5.0.
        Program.Do("wait 4.8");
        Assert.Equal(0f, body.velocity.x);
        Program.Do("wait 0.2");
        Assert.Equal(1.28f, body.velocity.x, 3);
    }

    [Fact]
    public void CameraFollowsTheRocket()
    {
        GameObject rocket = Open("map_01");
        Transform camera = GameObject.Find("Main Camera").transform;
        // The offset is taken before the rocket moves. After two seconds the camera must keep the
        // same x and y offset, to one decimal place.
        Vector3 offset = camera.position - rocket.transform.position;
        Program.Do("up");
        Program.Do("right");
        Program.Do("wait 2");
        Assert.True(rocket.transform.position.x > -9);
        Assert.Equal(offset.x, (camera.position - rocket.transform.position).x, 1);
        Assert.Equal(offset.y, (camera.position - rocket.transform.position).y, 1);
    }

    [Fact]
    public void HitsOnObstacleTerrainAndParticlesCostHp_OtherTagsCostNothing()
    {
        Rigidbody body = Open("map_01").GetComponent<Rigidbody>();
        // DamageCount carries over from earlier tests, so it is read first and only the increase
        // is checked.
        int damage = ReferenceObject.DamageCount;
        Program.Do("hit Obstacle");
        Program.Do("hit Terrain");
        // Hits tagged Obstacle and Terrain and one "shot" each cost one point, so three damage
        // events are checked together.
        Program.Do("shot");
        Assert.Equal(3, Player.Status.Hp);
        Assert.Equal(damage + 3, ReferenceObject.DamageCount);
        Assert.Equal(0.5f, GameObject.Find("HealthBarColor").GetComponent<Image>().fillAmount);
        Assert.Equal(-3.84f, body.velocity.x, 3);

        // A hit tagged Wall is expected to leave Hp unchanged.
        Program.Do("hit Wall");
        Assert.Equal(3, Player.Status.Hp);
    }

    [Theory]
    [InlineData("map_01", 1)]
    [InlineData("map_02", 0)]
    public void SeventhHitKillsOnMap01Only(string scene, int dies)
    {
        Open(scene);
        // Only the seventh hit may raise DeathCount: by one on map_01, and never on map_02.
        int deaths = ReferenceObject.DeathCount;
        for (int hit = 1; hit <= 7; hit++)
        {
            Program.Do("hit Obstacle");
            Assert.Equal(hit == 7 ? deaths + dies : deaths, ReferenceObject.DeathCount);
        }
    }

    [Fact]
    public void DeathLeavesACorpseThatOutlivesTheScene()
    {
        GameObject rocket = Open("map_01");
        for (int hit = 0; hit < 7; hit++)
        {
            Program.Do("hit Obstacle");
        }
        Assert.True(GameObject.Find("GAMEOVER").GetComponent<Text>().enabled);
        Assert.Equal(Color.red, rocket.GetComponent<Renderer>().material.color);
        Assert.True(rocket.GetComponent<Rigidbody>().useGravity);
        Assert.Null(GameObject.Find("Fire Spray"));
        Assert.Equal(3, rocket.GetComponentsInChildren<ParticleSystem>().Length);
        // Last is used because corpses from earlier tests can survive scene loads, so more than
        // one may exist.
        GameObject corpse = Named("PlayerCorpse(Clone)").Last();
        Assert.True(corpse.GetComponentsInChildren<ParticleSystem>().Single().isPlaying);

        // After the load and three seconds, the corpse must still exist but its particle system
        // must have stopped.
        Program.Do("load StageSelect");
        Program.Do("wait 3");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        Assert.Contains(corpse, Host.Objects());
        Assert.False(corpse.GetComponentsInChildren<ParticleSystem>().Single().isPlaying);
    }

    [Fact]
    public void LoadFadesOutThenChangesSceneWithOneFadeManager()
    {
        Open("map_01");
        Program.Do("load map_02");
        // The load waits for the fade: the scene is still map_01 at 0.9 seconds and is map_02 by
        // 1.1 seconds, and exactly one SceneFadeManager remains.
        Program.Do("wait 0.9");
        Assert.Equal("map_01", Application.loadedLevelName);
        Program.Do("wait 0.2");
        Assert.Equal("map_02", Application.loadedLevelName);
        Assert.Single(Host.Objects().SelectMany(thing => thing.GetComponents<SceneFadeManager>()));
    }

    [Fact]
    public void HazardWakesForThePlayerOnly()
    {
        Open("map_01");
        GameObject rain = GameObject.Find("Rain(Clone)");
        // A plain object named Stone touching the rain must not start its particles, light or
        // sound.
        Host.Touch(new GameObject("Stone"), rain);
        Assert.False(rain.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(rain.GetComponent<Light>().enabled);
        Assert.False(rain.GetComponent<AudioSource>().isPlaying);

        Program.Do("touch Rain(Clone)");
        Assert.True(rain.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(rain.GetComponent<Light>().enabled);
        Assert.True(rain.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ObjectShowsWhenTheRocketComesNear()
    {
        Open("map_01");
        Renderer crate = GameObject.Find("Crate(Clone)").GetComponent<Renderer>();
        Assert.False(crate.enabled);
        Program.Do("touch Crate(Clone)");
        Assert.True(crate.enabled);
    }

    [Fact]
    public void MusicStartsAfterFourSeconds()
    {
        Open("map_01");
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Program.Do("wait 3.8");
        Assert.False(music.isPlaying);
        Program.Do("wait 0.2");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void StageSelectFadesInTheOpenStages()
    {
        // MapProgress is set before Open so the scene is built with it. With every entry true, no
        // map panels appear and LoadText reads "thanks for playing".
        ReferenceObject.MapProgress = new[] { true, true, true, true };
        Open("StageSelect");
        Assert.Null(GameObject.Find("map_01_Panel"));
        Assert.Null(GameObject.Find("map_02_Panel"));
        Assert.Equal("thanks for playing", GameObject.Find("LoadText").GetComponent<Text>().text);

        ReferenceObject.MapProgress = new[] { true, false, false, false };
        // With only the first entry true, map_03 is expected to be fading in while map_01 and
        // map_02 stay at alpha 0, with their panels present.
        Open("StageSelect");
        Assert.True(Alpha("map_03") > 0f);
        Assert.Equal(0f, Alpha("map_02"));
        Assert.Equal(0f, Alpha("map_01"));
        Assert.NotNull(GameObject.Find("map_01_Panel"));
        Assert.NotNull(GameObject.Find("map_02_Panel"));
        Assert.Equal("", GameObject.Find("LoadText").GetComponent<Text>().text);
    }

    /// <summary>
    /// Reads the CanvasRenderer alpha of the named object's Graphic. While a CrossFadeAlpha fade is
    /// still running, this lies between the start value and the target.
    /// </summary>
    static float Alpha(string name)
    {
        return GameObject.Find(name).GetComponent<Graphic>().canvasRenderer.GetAlpha();
    }

    [Fact]
    public void SortingLayerReachesTheRenderer()
    {
        // The player's renderer is expected to use the Player sorting layer with order 1.
        Renderer renderer = Open("map_01").GetComponent<Renderer>();
        Assert.Equal("Player", renderer.sortingLayerName);
        Assert.Equal(1, renderer.sortingOrder);
    }
}
