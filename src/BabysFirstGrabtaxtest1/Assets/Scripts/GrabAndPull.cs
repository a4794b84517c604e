/*
 * Holds and releases the hand's grabbed object. Grabbing parents the target to the hand, keeps its
 * Rigidbody2D in rb and sets the thumb Animator's Grab to 1, so HandCollide.thumb must be set.
 * Dropping unparents the object and clears both fields. Only when RollBackPositions' rotationstack
 * is empty does it also start the immortality wait, count the next collectible if that was
 * dropped, and end the level for a dropped Pullo when an ENDSCRIPTI exists.
 */
using UnityEngine;

public class GrabAndPull : MonoBehaviour
{
    public Rigidbody2D rb;
    private GameObject grabbed;

    public void GrabMeTightGoodSir(GameObject target)
    {
        grabbed = target;
        rb = target.GetComponent<Rigidbody2D>();
        target.transform.SetParent(transform);
        GetComponent<HandCollide>().thumb.GetComponent<Animator>().SetInteger("Grab", 1);
    }

    public void DropObject()
    {
        GameObject dropped = grabbed;
        if (grabbed)
        {
            grabbed.transform.SetParent(null);
        }
        grabbed = null;
        rb = null;

        RollBackPositions rollback = GetComponent<RollBackPositions>();
        if (rollback.rotationstack.Count == 0)
        {
            rollback.StartImmortalityWait();
            if (dropped && dropped == PointsScript.instance.nextKerattava)
            {
                PointsScript.instance.LaskeUudet();
            }
            ENDSCRIPTI ending = FindObjectOfType<ENDSCRIPTI>();
            if (dropped && dropped.tag == "Pullo" && ending)
            {
                ending.endthis();
            }
        }
    }
}
