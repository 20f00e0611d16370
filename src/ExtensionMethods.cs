using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public static class ExtensionMethods  {
    /// <summary>
    /// Fade an element's alpha (used for all widgets, Image and Text UI elements)
    /// </summary>
    /// <param name="uiWidget">The base UIWidget</param>
    /// <param name="fadeTime">Length of fade</param>
    /// <param name="fadeCurve">Curve to fade with</param>
    /// <param name="startAlpha">Alpha value to fade from (-1 defaults to not change)</param>
    /// <param name="onComplete">Action done when fade completed</param>
    public static void FadeIn(this UIWidget uiWidget, float fadeTime, AnimationCurve fadeCurve, float startAlpha, Action onComplete) {
        // The coroutine runs on the widget's own MonoBehaviour, so it stops if the widget is
        // disabled or destroyed before the fade ends.
        uiWidget.StartCoroutine(DoFadeIn(uiWidget, fadeTime, fadeCurve, startAlpha, onComplete));
    }

    static IEnumerator DoFadeIn(UIWidget uiWidget, float fadeTime, AnimationCurve fadeCurve, float startAlpha, Action onComplete) {
        Color endCol = uiWidget.color;
        endCol.a = 1;
        Color startCol = uiWidget.color;

        // A negative startAlpha keeps the widget's current alpha as the start. The colour's RGB is
        // kept and only alpha changes.
        if(startAlpha >= 0) {
            startCol.a = startAlpha;
        }

        float fTimer = 0f;
        // If fadeTime is 0 or less the loop never runs, so no colour is set at all and onComplete
        // fires at once. The last frame can pass fadeTime, so the curve may be evaluated slightly
        // above 1.
        while (fTimer < fadeTime) {
            fTimer += Time.deltaTime;
            uiWidget.color = Color.Lerp(startCol, endCol, fadeCurve.Evaluate(fTimer / fadeTime));
            yield return null;
        }
        if(onComplete != null) {
            onComplete();
        }
        yield break;
    }

    public static void FadeOut(this UIWidget uiWidget, float fadeTime, AnimationCurve fadeCurve, Action onComplete) {
        uiWidget.StartCoroutine(DoFadeOut(uiWidget, fadeTime, fadeCurve, onComplete));
    }

    /// <summary>
    /// Fades from the current alpha to 0 and never changes RGB. Calling this while a fade-in runs
    /// leaves both coroutines writing the colour each frame.
    /// </summary>
    static IEnumerator DoFadeOut(UIWidget uiWidget, float fadeTime, AnimationCurve fadeCurve, Action onComplete) {
        Color endCol = uiWidget.color;
        endCol.a = 0;
        Color startCol = uiWidget.color;

        float fTimer = 0f;
        while (fTimer < fadeTime) {
            fTimer += Time.deltaTime;
            uiWidget.color = Color.Lerp(startCol, endCol, fadeCurve.Evaluate(fTimer / fadeTime));
            yield return null;
        }
        if (onComplete != null) {
            onComplete();
        }
        yield break;
    }

}
