/*
 * Keeps a spawned corpse across scene loads. It plays its child particle systems only while the
 * loaded scene's name matches the one recorded at spawn time.
 */
using UnityEngine;

public class PlayerCorpseDontDestroy : MonoBehaviour
{
    string SceneName;
    void Awake()
    {
        // Awake runs before WhenInstantiate, so SceneName is still null here and the particles
        // start out stopped.
        Start();
    }

    void Start()
    {
        DontDestroyOnLoad(this);
        // Loading a scene whose name matches the recorded one plays the particles again.
        if (SceneName != Application.loadedLevelName)
        {
            ChildPerticleOrNot(false);
        }
        if (SceneName == Application.loadedLevelName)
        {
            ChildPerticleOrNot(true);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Reruns the scene check, so the particles stop in every later scene.
        Start();
    }

    public void WhenInstantiate()
    {
        SceneName = Application.loadedLevelName;
        // Player calls this right after Instantiate; recording the scene and rerunning the check
        // starts the particles.
        Start();
    }


    void ChildPerticleOrNot(bool Draw)
    {
        // Includes this object's own Transform; entries without a ParticleSystem throw inside the
        // try and are skipped.
        Transform[] All = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in All)
        {
            try
            {
                if (Draw)
                {
                    child.GetComponent<ParticleSystem>().Play();
                }
                else
                {
                    child.GetComponent<ParticleSystem>().Stop();
                }
            }
            catch(System.Exception)
            {

            }
        }
    }
}
