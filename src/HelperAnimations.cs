using System.Collections;
using UnityEngine;

/// <summary>
/// Shared panel animations, run as coroutines by the scripts that hold a reference to it.
/// </summary>
public class HelperAnimations : MonoBehaviour
{
    private const float fadeTime = 0.25f;

    // Takes taps at once and is fully shown a quarter of a second later.
    public IEnumerator FadeIn(GameObject obj)
    {
        return Fade(obj, 1);
    }

    // Stops taps at once and is gone a quarter of a second later.
    public IEnumerator FadeOut(GameObject obj)
    {
        return Fade(obj, 0);
    }

    // Runs for the same time whatever the start, so of two fades on one panel the later one ends last.
    IEnumerator Fade(GameObject obj, float alpha)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        cg.interactable = alpha == 1;
        cg.blocksRaycasts = alpha == 1;
        float from = cg.alpha;
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            cg.alpha = from + (alpha - from) * t / fadeTime;
            yield return null;
        }
        cg.alpha = alpha;
    }

    public IEnumerator PunchScale(GameObject obj)
    {
        Hashtable hash = new Hashtable();
        hash.Add("amount", new Vector3(0.2f, 0.2f, 0f));
        hash.Add("time", 0.5f);
        iTween.PunchScale(obj, hash);
        yield return null;
    }
}
