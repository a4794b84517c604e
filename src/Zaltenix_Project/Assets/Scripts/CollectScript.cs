using UnityEngine;

public class CollectScript : MonoBehaviour
{
}
