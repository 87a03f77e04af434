/*
 * Declares LANRIDORMenu, a MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using BraroLia;

namespace BraroLia {
public class LANRIDORMenu : MonoBehaviour
{
}
}
