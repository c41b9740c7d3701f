using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives MapManager's messages on the stage-select buttons and LoadText.
/// </summary>
public class FadeUI : MonoBehaviour
{
    void Awake()
    {
        // Hidden until a fade in arrives.
        Out();
    }

    void FadeIn(int time)
    {
        GetComponent<Graphic>().CrossFadeAlpha(1f, time, false);
    }

    void Out()
    {
        GetComponent<Graphic>().CrossFadeAlpha(0f, 0f, false);
    }

    void InsertFadeText(string text)
    {
        GetComponent<Text>().text = text;
        FadeIn(1);
    }
}
