using UnityEngine;

/// <summary>
/// Blood on a fighter: of its blood objects, the share shown grows with the life lost.
/// </summary>
public class BloodControl : MonoBehaviour
{
    public GameObject[] bloods;

    /// <summary>
    /// 100 shows none, any loss shows at least one, 0 shows all.
    /// </summary>
    public void EmitForHealthPercentage(float percentage)
    {
        int shown = bloods.Length - Mathf.FloorToInt(bloods.Length * percentage / 100f);
        for (int i = 0; i < bloods.Length; i++)
            bloods[i].SetActive(i < shown);
    }
}
