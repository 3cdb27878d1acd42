using System.Collections;
using UnityEngine;

/// <summary>
/// Shared panel animations, run as coroutines by the scripts that hold a reference to it.
/// </summary>
public class HelperAnimations : MonoBehaviour
{
    // Takes taps at once and is fully shown a quarter of a second later.
    public IEnumerator FadeIn(GameObject obj)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        cg.interactable = true;
        cg.blocksRaycasts = true;
        while (cg.alpha < 1)
        {
            cg.alpha += Time.deltaTime / 0.25f;
            yield return null;
        }
    }

    // Stops taps at once and is gone a quarter of a second later.
    public IEnumerator FadeOut(GameObject obj)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        cg.interactable = false;
        cg.blocksRaycasts = false;
        while (cg.alpha > 0)
        {
            cg.alpha -= Time.deltaTime / 0.25f;
            yield return null;
        }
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
