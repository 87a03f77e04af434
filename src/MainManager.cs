using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle scene's root: the fighting engine's global info and the survival mode state.
/// </summary>
public class MainManager : MonoBehaviour
{
    public static MainManager Instance { get; private set; }

    public GlobalInfo glInfo;
    public bool survivalMode;
    public List<string> survivalReward;

    void Awake()
    {
        Instance = this;
    }
}
