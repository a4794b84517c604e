/*
 * In Awake, marks its object to survive scene loads; nimi holds a name.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public string nimi;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
