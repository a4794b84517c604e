/*
 * Marks an object named exactly "Kiila" as in place through its Kiilaskripti on every physics step
 * it stays in this trigger, and clears the mark when it leaves.
 */
using UnityEngine;

public class BlokkaaLuukku : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == ("Kiila"))
        {
            collision.gameObject.GetComponent<Kiilaskripti>().paikoillaan = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == ("Kiila"))
        {
            collision.gameObject.GetComponent<Kiilaskripti>().paikoillaan = false;
        }
    }
}
