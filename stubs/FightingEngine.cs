// Stand-in for the fighting engine's data types that the battle scripts read: plain data, no fighting.
using UnityEngine;

public class GlobalInfo
{
    public CharacterInfo player1Character;
    public CharacterInfo player2Character;
}

public class CharacterInfo
{
    public GameObject characterPrefab;
    public float lifePoints;
    public float currentLifePoints;
}
