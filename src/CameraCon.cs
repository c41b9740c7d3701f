using UnityEngine;

public class CameraCon : MonoBehaviour
{
    GameObject Camera;
    Vector3 Offset;

    /// <summary>
    /// Keeps the scene's camera and its offset from the player, as the scene places them.
    /// </summary>
    public void Get()
    {
        Camera = ReferenceObject.Camera;
        Offset = Camera.transform.position - transform.position;
    }

    public void SetPosUpdate()
    {
        Camera.transform.position = transform.position + Offset;
    }

    public void CameraTweenDeathRotate()
    {
        iTween.RotateTo(Camera, MyTween.DeathTable);
    }
}
