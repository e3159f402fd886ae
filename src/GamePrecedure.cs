/*
 * A MonoBehaviour with a static Instance that this class never sets; Init does nothing.
 */
using UnityEngine;

public class GamePrecedure : MonoBehaviour
{
    public static GamePrecedure Instance;

    public static void Init()
    {
    }
}
