using UnityEngine;

/// <summary>
/// Added by Player when the rocket is slow: one push to the right, then it removes itself.
/// </summary>
public class AddForceMan : MonoBehaviour
{
    void Start()
    {
        GetComponent<Rigidbody>().AddForce(Vector3.right * Player.Status.FlightForce);
        Destroy(this);
    }
}
