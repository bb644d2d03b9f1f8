/*
 * Base for scene roots that deactivate themselves in Awake when flagged.
 */
using UnityEngine;

public abstract class SceneRootBehaviour : MonoBehaviour
{
    public bool StartsHidden;

    protected virtual void Awake()
    {
        if (StartsHidden)
            gameObject.SetActive(false);
    }
}
