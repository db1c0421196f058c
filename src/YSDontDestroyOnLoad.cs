/*
 * Keeps this GameObject alive across scene loads, set once in Awake.
 */
using UnityEngine;

public class YSDontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
