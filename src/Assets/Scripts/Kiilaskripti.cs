/*
 * A component holding one public flag, paikoillaan, and no behaviour.
 */
using UnityEngine;

public class Kiilaskripti : MonoBehaviour
{
    public bool paikoillaan;
}
