// Stand-in for the LeanTween package: only alpha(), which moves the alpha of the object's Image to a
// value over seconds of game time. A hidden object steps the tweens each frame.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<Tween> tweens = new List<Tween>();

    class Tween
    {
        public Image image;
        public float from;
        public float to;
        public float time;
        public float elapsed;
    }

    public static void alpha(RectTransform rectTransform, float to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        if (!image)
        {
            return;
        }
        if (!runner)
        {
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        // A new tween of the same image replaces the one still running.
        runner.tweens.RemoveAll(tween => tween.image == image);
        runner.tweens.Add(new Tween { image = image, from = image.color.a, to = to, time = time });
    }

    void Update()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            float done = tween.time <= 0 ? 1 : Clamp01(tween.elapsed / tween.time);
            if (tween.image)
            {
                Color color = tween.image.color;
                color.a = tween.from + (tween.to - tween.from) * done;
                tween.image.color = color;
            }
            if (done >= 1 || !tween.image)
            {
                tweens.Remove(tween);
            }
        }
    }

    static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
}
