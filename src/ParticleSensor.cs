/*
 * Keeps this object's particle system stopped until something tagged Player enters its trigger,
 * then plays it along with an optional Light and AudioSource on the same object.
 */
using UnityEngine;

public class ParticleSensor : MonoBehaviour {

    ParticleSystem Ps;
    Light light;
    AudioSource Se;
	void Start () {
        Ps = GetComponent<ParticleSystem>();
        Se = GetComponent<AudioSource>();
        light = GetComponent<Light>();

        Ps.Stop();
	}

    void OnTriggerEnter(Collider other)
    {
        // Any exception here, such as when Start found no ParticleSystem, is swallowed.
        try
        {
            if (other.gameObject.tag == "Player")
            {
                Ps.Play();
                if (light != null)
                {
                    light.enabled = true;
                }
                if (Se != null)
                {
                    Se.Play();
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
}
