using UnityEngine;

public class HideCorner : MonoBehaviour
{
}
