/*
 * Lopeta finds a RollBackPositions on this object or a parent and, if one is found, makes its
 * grabber drop what it holds.
 */
using UnityEngine;

public class OrderNumberSkripti : MonoBehaviour
{
    public int pariorderi = -99;
    public int pariorderi2 = -99;
    public int pariorderi3 = -99;
    public int monestikoMax;

    public void Lopeta()
    {
        RollBackPositions hand = GetComponentInParent<RollBackPositions>();
        if (hand)
        {
            hand.grabber.DropObject();
        }
    }
}
