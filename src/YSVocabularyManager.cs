/*
 * Stores the active instance in the static Instance field during Awake; Start is empty.
 */
using UnityEngine;

public class YSVocabularyManager : MonoBehaviour
{
    public static YSVocabularyManager Instance;

    /************************
    mono funcs
    ************************/
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }
}
