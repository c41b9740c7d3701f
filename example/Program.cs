/*
 * Runs the game without the Unity player, driven by typed commands. Start must run first: it gives
 * Scenes.Build to the host, loads the first scene and plays its first frame. Each line then goes
 * to Do, which turns it into a key press, a made-up collision, a particle hit or a trigger contact
 * and then advances the frame loop. Status and Show read the results back from the scene list, the
 * rocket found by name and Player.Status.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. It opens a scene, turns typed commands into the input, contacts
/// and button presses that Unity would deliver, and prints what happened.
/// </summary>
public static class Program
{
    const string Usage = "load SCENE, up, down, right, wait SECONDS, hit TAG, shot, touch NAME, show";
    /// <summary>
    /// The load command accepts only these names; any other name falls through to the usage text.
    /// </summary>
    static readonly string[] SceneNames = { "StageSelect", "map_01", "map_02", "map_03" };

    public static void Main(string[] args)
    {
        // With no arguments the StageSelect scene opens, and level files are read from "src",
        // since MapData reads them from dataPath plus "/StreamingAssets/".
        Start(args.Length > 0 ? args[0] : "StageSelect", args.Length > 1 ? args[1] : "src");
        System.Console.WriteLine("scene " + Application.loadedLevelName + "; commands: " + Usage);
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// Opens the scene and plays its first frame, as Unity does before anything can be typed.
    /// </summary>
    public static void Start(string scene, string dataPath)
    {
        Application.dataPath = dataPath;
        Host.SceneBuilder = Scenes.Build;
        Application.LoadLevel(scene);
        Host.Frame();
    }

    /// <summary>
    /// Runs one typed command. Every command but show and wait is followed by one frame.
    /// </summary>
    public static string Do(string line)
    {
        // With a count of 2, the first word is the command and the rest of the line stays one
        // argument, so tags and names may contain spaces. An empty line leaves the command "",
        // which gives the usage text.
        string[] words = line.Split(' ', 2, System.StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string argument = words.Length > 1 ? words[1] : null;
        // Find searches only objects still in the scene, so rocket is null on the stage select,
        // and once the rocket has been destroyed.
        GameObject rocket = GameObject.Find("PlayerSubstance");
        switch (command)
        {
            case "show":
                return Show();
            // If the number does not parse, the guard fails and wait gives the usage text. The
            // invariant culture makes "0.5" parse the same on every machine.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // FramesIn divides by the fixed 0.02 s step and rounds, so "wait 1" runs 50 frames
                // and "wait 0" runs none. No extra frame follows, because this case returns before
                // the frame at the end of the switch.
                for (int frame = Host.FramesIn(seconds); frame > 0; frame--)
                {
                    Host.Frame();
                }
                return Status();
            case "load" when System.Array.IndexOf(SceneNames, argument) >= 0:
                SceneFadeManager.Instance.LoadLevel(argument, 1);
                break;
            case "up":
                // The key stays pressed only until the end of the next frame, which clears
                // Host.keys, so Input.GetKeyDown sees it in that one frame.
                Host.Press(KeyCode.UpArrow);
                break;
            case "down":
                Host.Press(KeyCode.DownArrow);
                break;
            case "right":
                Host.Press(KeyCode.RightArrow);
                break;
            case "hit" when argument != null && rocket != null:
                // The throwaway object gets the argument as both name and tag, because scripts
                // tell what they hit by its tag. It is destroyed before the frame runs, so it
                // never shows in the scene.
                GameObject other = new GameObject(argument);
                other.tag = argument;
                Host.Collide(rocket, other);
                Object.Destroy(other);
                break;
            case "shot" when rocket != null:
                // The first object in the scene tagged Particle is passed. If there is none, null
                // is sent. SendMessage logs an error when no component of the rocket has a
                // one-parameter OnParticleCollision.
                rocket.SendMessage("OnParticleCollision", GameObject.FindWithTag("Particle"));
                break;
            case "touch" when argument != null && rocket != null && GameObject.Find(argument) != null:
                // The contact goes both ways, between the rocket's PlayerAround child and the
                // first object with the given name.
                Host.Touch(GameObject.Find("PlayerAround"), GameObject.Find(argument));
                break;
            default:
                // This is reached by unknown commands and by any command whose guard fails, such
                // as hit with no tag or no rocket.
                return "commands: " + Usage + "; SCENE is one of " + string.Join(", ", SceneNames) + "; hit, shot and touch need the rocket, touch an object's name";
        }
        // Start, Update, due invokes and physics for the command all happen in this one frame.
        Host.Frame();
        return Status();
    }

    static string Status()
    {
        GameObject rocket = GameObject.Find("PlayerSubstance");
        // The place and HP are left out when there is no rocket.
        return "scene " + Application.loadedLevelName + (rocket == null ? "" : ", rocket at " + rocket.transform.position + ", HP " + Hp());
    }

    /// <summary>
    /// Each object with its tag, place and the state of its parts, then the counts.
    /// </summary>
    static string Show()
    {
        StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        // Host.Objects lists only scene objects, so prefabs made by Host.Prefab are not printed.
        foreach (GameObject thing in Host.Objects())
        {
            text.AppendLine(thing.name + " [" + thing.tag + "] at " + thing.transform.position + " rotation " + thing.transform.rotation
                + Part<Rigidbody>(thing, body => "velocity " + body.velocity)
                + Part<Renderer>(thing, renderer => (renderer.enabled ? "shown " : "hidden ") + renderer.material.color + " sorting " + renderer.sortingLayerName + "/" + renderer.sortingOrder)
                + Part<ParticleSystem>(thing, particles => particles.isPlaying ? "particles playing" : "particles stopped")
                + Part<Light>(thing, light => light.enabled ? "light on" : "light off")
                + Part<AudioSource>(thing, sound => sound.isPlaying ? "sound playing" : "sound off")
                + Part<Image>(thing, image => "fill " + image.fillAmount.ToString("0.##"))
                + Part<Graphic>(thing, graphic => (graphic.enabled ? "UI alpha " : "UI disabled, alpha ") + graphic.canvasRenderer.GetAlpha().ToString("0.##"))
                + Part<Text>(thing, label => "text \"" + label.text + "\""));
        }
        return text.Append("HP " + Hp() + ", damage " + ReferenceObject.DamageCount + ", deaths " + ReferenceObject.DeathCount).ToString();
    }

    /// <summary>
    /// "-" until a stage's Player has started.
    /// </summary>
    static string Hp()
    {
        return Player.Status == null ? "-" : Player.Status.Hp.ToString();
    }

    /// <summary>
    /// A missing part adds nothing, so an object with none of these parts shows only its name, tag,
    /// place and rotation.
    /// </summary>
    static string Part<T>(GameObject thing, System.Func<T, string> describe) where T : class
    {
        T part = thing.GetComponent<T>();
        return part == null ? "" : ", " + describe(part);
    }
}
