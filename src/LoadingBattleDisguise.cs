/*
 * Shows the dark cover on enable only in survival mode with a nonempty reward list.
 */
using UnityEngine;

public class LoadingBattleDisguise : MonoBehaviour {

    public GameObject darkCover;

    void OnEnable()
    {
        // A null reward list hides the cover rather than throwing.
        darkCover.SetActive(MainManager.Instance.survivalMode && MainManager.Instance.survivalReward != null && MainManager.Instance.survivalReward.Count > 0);
    }

}
