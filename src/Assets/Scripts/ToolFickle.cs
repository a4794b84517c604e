/*
 * On start, switches its SpriteRenderer between half and full opacity every 0.3 seconds for as
 * long as the coroutine runs. Each switch also resets the tint to white.
 */
using System.Collections;
using UnityEngine;

public class ToolFickle : MonoBehaviour
{
    public bool canTake;

    void Start()
    {
        StartCoroutine(fickle());
    }

    IEnumerator fickle()
    {
        while (true)
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            yield return new WaitForSeconds(0.3f);
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
