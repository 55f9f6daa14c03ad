/*
 * Destroys its own game object destroyAfter seconds after it starts.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour
{
    public float destroyAfter;

    void Start()
    {
        Destroy(gameObject, destroyAfter);
    }

}
