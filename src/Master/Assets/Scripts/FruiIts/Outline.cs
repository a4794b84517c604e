/*
 * Keeps an outline colour as data. While ObjectFickles is set, Update sets the alpha to the
 * fraction of the current second. ColorChanger picks an entry of colors, and StartDying lowers
 * alpha by 0.1 every 0.05 seconds, then disables the component.
 */
using System.Collections;
using UnityEngine;

public class Outline : MonoBehaviour
{
    public Color[] colors = { new Color(1f, 1f, 1f, 1f), new Color(0.95f, 0.85f, 0.2f, 1f) };
    public Color color = new Color(1f, 1f, 1f, 1f);
    public bool ObjectFickles;

    void Update()
    {
        if (ObjectFickles)
        {
            color.a = Time.time % 1f;
        }
    }

    public void ColorChanger(int index)
    {
        color = colors[index];
    }

    public void StartDying()
    {
        StartCoroutine(dying());
    }

    IEnumerator dying()
    {
        while (color.a > 0)
        {
            yield return new WaitForSeconds(0.05f);
            color.a -= 0.1f;
        }
        enabled = false;
    }
}
