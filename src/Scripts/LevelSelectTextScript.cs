using UnityEngine;

public class LevelSelectTextScript : MonoBehaviour
{
}
