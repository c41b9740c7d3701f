/*
 * Fills a health bar Image in proportion to Player.Status.Hp, measured against the Hp read at
 * startup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RealtimeOutUI : MonoBehaviour
{
    Image HelthColor;
    float MaxHelthColor;

    void Start()
    {
        StartCoroutine("Setup");
    }

    IEnumerator Setup()
    {
        HelthColor = GetComponent<Image>();
        // Waits one frame before reading Player.Status, which Player.Start creates; that Hp
        // becomes the full bar, so 30 then 15 gives fillAmount 0.5.
        yield return null;
        MaxHelthColor = Player.Status.Hp;
        OutHp(MaxHelthColor);
    }

    public void OutHp()
    {
        HelthColor.fillAmount = Player.Status.Hp / MaxHelthColor;
    }

    public void OutHp(float PlayerHp)
    {
        HelthColor.fillAmount = PlayerHp / MaxHelthColor;
    }

}
