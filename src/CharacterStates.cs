using UnityEngine;

/// <summary>
/// The rocket's state in one scene: Hp is counted down by Player on each hit.
/// </summary>
public class CharacterStates
{
    public int Hp;
    public float FlightForce;

    public CharacterStates(int hp, float flightForce)
    {
        Hp = hp;
        FlightForce = flightForce;
    }
}
