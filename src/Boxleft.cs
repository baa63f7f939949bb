/*
 * Holds the scene number that Program.Build sets and that Boxright copies on each of its Updates.
 */
using UnityEngine;

public class Boxleft : MonoBehaviour
{
    public int SceneName;
}
