/*
 * Reveals nearby objects as they enter this trigger. It turns on the Renderer of anything tagged
 * Obstacle, Crate or Goal and starts the ParticleSystem of anything tagged Particle; other tags
 * are ignored.
 */
using UnityEngine;

public class PlayerAroundRenderer : MonoBehaviour {

    public void OnTriggerEnter(Collider other)
    {
            if (other.gameObject.tag == "Obstacle")
            {
                other.gameObject.GetComponent<Renderer>().enabled = true;
            }
            else if (other.gameObject.tag == "Particle")
            {
                other.gameObject.GetComponent<ParticleSystem>().Play();
            }

            else if (other.gameObject.tag == "Crate" || other.gameObject.tag == "Goal")
            {
                other.gameObject.GetComponent<Renderer>().enabled = true;
            }
    
    }
}
