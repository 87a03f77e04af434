using UnityEngine;

/// <summary>
/// On a fighter and on its character prefab; the id tells which model the fighter is.
/// </summary>
public class FighterManager : MonoBehaviour
{
    public int idFighterModel;
}
