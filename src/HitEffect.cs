using UnityEngine;

/// <summary>
/// Hit stars over a fighter, shown for a while of game time after each hit.
/// </summary>
public class HitEffect : MonoBehaviour
{
    public GameObject stars;

    float timer;

    public void RefreshStars(float seconds)
    {
        stars.SetActive(true);
        timer = seconds;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
                stars.SetActive(false);
        }
    }
}
