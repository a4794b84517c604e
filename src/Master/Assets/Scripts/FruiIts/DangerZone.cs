/*
 * StartDestruction fades the sprite from alpha 1.0 down to 0.1 in ten steps 0.03 seconds apart,
 * then destroys the object.
 */
using System.Collections;
using UnityEngine;

public class DangerZone : MonoBehaviour
{
    public void StartDestruction()
    {
        StartCoroutine(breakup());
    }

    IEnumerator breakup()
    {
        for (int i = 10; i > 0; i--)
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i * 0.1f);
            yield return new WaitForSeconds(0.03f);
        }
        Destroy(gameObject);
    }
}
