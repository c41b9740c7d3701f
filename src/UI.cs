using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    /// <summary>
    /// GAMEOVER's Text stays hidden until the player dies.
    /// </summary>
    public void Show_GAMEOVER()
    {
        ReferenceObject.GAMEOVER.GetComponent<Text>().enabled = true;
    }
}
