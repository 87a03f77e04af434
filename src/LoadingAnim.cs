/*
 * Cycles a Text component through the given strings, advancing one step every delta seconds of
 * unscaled time. Because it uses unscaled time, it keeps changing while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour
{
    public string[] texts;
    public float delta = 0.5f;

    float nextTime;
    int i = 0;
    Text txt;

    void Awake()
    {
        txt = GetComponent<Text>();
        txt.text = texts[i];
        nextTime = Time.unscaledTime + delta;
    }
    void Update()
    {
        if (nextTime < Time.unscaledTime)
        {
            // Wraps back to 0 after the last string. With 3 texts, the index runs 0, 1, 2, 0.
            i = ++i % texts.Length;
            txt.text = texts[i];
            nextTime = Time.unscaledTime + delta;
        }
    }
}
