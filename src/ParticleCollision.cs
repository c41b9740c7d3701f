/*
 * Gives a particle system object an empty OnParticleCollision handler; RequireComponent makes sure
 * a ParticleSystem is present.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleCollision : MonoBehaviour {

    void OnParticleCollision(GameObject other)
    {
    }
}
