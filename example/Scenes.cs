/*
 * Builds every scene's objects when Application.LoadLevel calls it through Host.SceneBuilder. It
 * runs while Host.loading is set, so no Awake happens until the whole scene exists. StageSelect
 * gets its three buttons, LoadText and MapManager. Any other name gets a stage: camera, HUD,
 * music, a rocket whose Player fields are filled by reflection, and a MapLoader whose GameObject
 * fields all receive prefabs. Prefabs come from Host.Prefab, so they stay outside the scene until
 * they are instantiated.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as Unity's scene file would. Art is a blank placeholder, and prefabs
/// are assets made outside the scene.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // Every scene, StageSelect included, starts with a SceneFadeManager object.
        new GameObject("SceneFadeManager").AddComponent<SceneFadeManager>();
        if (name == "StageSelect")
        {
            foreach (string button in new[] { "map_01", "map_02", "map_03" })
            {
                GameObject map = new GameObject(button);
                // Image is added for FadeUI, which fades the object's Graphic. LoadText's FadeUI
                // also sets its Text.
                map.AddComponent<Image>();
                map.AddComponent<FadeUI>();
            }
            new GameObject("map_01_Panel");
            new GameObject("map_02_Panel");
            GameObject loadText = new GameObject("LoadText");
            loadText.AddComponent<Text>();
            loadText.AddComponent<FadeUI>();
            new GameObject("MapManager").AddComponent<MapManager>();
            return;
        }

        // The camera sits 30 units behind the rocket's start at (-10, 2, 0). CameraCon.Get keeps
        // the difference (0, 0, -30) as its offset.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(-10, 2, -30);
        GameObject healthBar = new GameObject("HealthBarColor");
        healthBar.AddComponent<Image>();
        healthBar.AddComponent<RealtimeOutUI>();
        Text gameOver = new GameObject("GAMEOVER").AddComponent<Text>();
        gameOver.text = "GAME OVER";
        // GAMEOVER stays disabled until UI.Show_GAMEOVER enables its Text.
        gameOver.enabled = false;
        new GameObject("MyTween").AddComponent<MyTween>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundPlay>();

        GameObject rocket = new GameObject("PlayerSubstance");
        rocket.tag = "Player";
        rocket.transform.position = new Vector3(-10, 2, 0);
        // Gravity is turned off, so the rocket moves only by forces. Otherwise each step would
        // take 0.196 from its upward velocity.
        rocket.AddComponent<Rigidbody>().useGravity = false;
        rocket.AddComponent<Renderer>();
        SortingLayer sorting = rocket.AddComponent<SortingLayer>();
        // layerName and orderInLayer are fields of the script, which Set reaches even when they
        // are not public.
        Set(sorting, "layerName", "Player");
        Set(sorting, "orderInLayer", 1);
        rocket.AddComponent<CameraCon>();
        rocket.AddComponent<UI>();
        Player player = rocket.AddComponent<Player>();
        // Each name must match a field of Player exactly. Otherwise GetField gives null and Set
        // throws a NullReferenceException.
        foreach (string effect in new[] { "HitEffect01", "Fire_02", "Spray", "DetonatorIgnitor" })
        {
            Set(player, effect, Effect(effect));
        }
        GameObject corpse = Host.Prefab("PlayerCorpse");
        corpse.AddComponent<PlayerCorpseDontDestroy>();
        // The Debris effect becomes a child of the corpse prefab, so a copy of the corpse brings a
        // copy of the debris.
        Effect("Debris").transform.parent = corpse.transform;
        Set(player, "PlayerCorpse", corpse);
        Child(rocket, "Fire Spray").AddComponent<ParticleSystem>();
        Child(rocket, "RocketFire01").AddComponent<ParticleSystem>();
        GameObject around = Child(rocket, "PlayerAround");
        // PlayerAround is also tagged Player; the touch command uses it as the rocket's side of a
        // contact.
        around.tag = "Player";
        around.AddComponent<PlayerAroundRenderer>();

        MapLoader loader = new GameObject("Stage").AddComponent<MapLoader>();
        // GetFields without flags returns the public fields, and each GameObject field gets a
        // prefab named after it. The field's name therefore decides the prefab's tag and parts.
        foreach (FieldInfo field in typeof(MapLoader).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(loader, StagePrefab(field.Name));
            }
        }
    }

    /// <summary>
    /// Fills a serialized field, as Unity does from the scene file.
    /// </summary>
    static void Set(object script, string field, object value)
    {
        // Finds an instance field of any access declared on the script's type or a base type,
        // though not a private field of a base type. A missing field gives null and throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(script, value);
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Host.Prefab(name);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // The position is set before parenting, and the parent setter keeps the world position, so
        // the child ends up at the parent's place with no local offset.
        child.transform.position = parent.transform.position;
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Obstacle, GOAL and Crate show when the rocket comes near; every other cell is a hazard.
    /// </summary>
    static GameObject StagePrefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        if (name == "Obstacle" || name == "GOAL" || name == "Crate")
        {
            // Only GOAL is renamed, to the tag "Goal". Obstacle and Crate keep their names as
            // tags.
            prefab.tag = name == "GOAL" ? "Goal" : name;
            prefab.AddComponent<Renderer>().enabled = false;
            return prefab;
        }
        // Any field name not matched above, whatever its name, becomes a hazard tagged Particle,
        // with its light off.
        prefab.tag = "Particle";
        prefab.AddComponent<ParticleSystem>();
        prefab.AddComponent<Light>().enabled = false;
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<ParticleSensor>();
        prefab.AddComponent<ParticleCollision>();
        return prefab;
    }
}
