using UnityEngine;

public class OpenSomethingScript : MonoBehaviour
{
    public GameObject vipu;
}
