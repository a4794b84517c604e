/*
 * Asks PointsScript.instance for a screenshot, or fires the Animator trigger godo.
 */
using UnityEngine;

public class DoScreenshotnings : MonoBehaviour
{
    public void TakeAnotherPieceOfMyScreenshotsBaby()
    {
        PointsScript.instance.TakeShot();
    }

    public void GoDown()
    {
        GetComponent<Animator>().SetTrigger("godo");
    }
}
