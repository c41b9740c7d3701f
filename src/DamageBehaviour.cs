using UnityEngine;

/// <summary>
/// Added by Player on every hit: the hit slows the rocket, then this removes itself.
/// </summary>
public class DamageBehaviour : MonoBehaviour
{
    void Start()
    {
        GetComponent<Player>().Deceleration();
        Destroy(this);
    }
}
