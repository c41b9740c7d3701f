// Stand-in for Unity's UI: Graphic parts that keep their state and draw nothing.
namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;

        public float GetAlpha()
        {
            return alpha;
        }

        public void SetAlpha(float value)
        {
            alpha = value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        float fadeFrom;
        float fadeTo;
        float fadeTime;
        float fadeDuration;

        /// <summary>
        /// Fades the alpha from where it is to alpha over duration seconds; 0 sets it at once.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeTime = 0f;
            fadeDuration = duration;
            if (duration <= 0f)
            {
                canvasRenderer.SetAlpha(alpha);
            }
        }

        void Update()
        {
            if (fadeTime < fadeDuration)
            {
                fadeTime += Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeDuration));
            }
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
