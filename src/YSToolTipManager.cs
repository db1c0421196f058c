/*
 * Only stores the active instance in the static Instance field during Awake; Start and Update are
 * empty.
 */
using UnityEngine;

public class YSToolTipManager : MonoBehaviour
{
    public static YSToolTipManager Instance;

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

    void Update()
    {
    }
}
