/*
 * Declares a MonoBehaviour whose Awake method has an empty body.
 */
using UnityEngine;
using BraroLia;

public class GameCenterInit : MonoBehaviour
{
    void Awake()
    {	
    }
}
