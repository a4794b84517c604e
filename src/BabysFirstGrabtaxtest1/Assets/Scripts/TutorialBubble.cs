using UnityEngine;

public class TutorialBubble : MonoBehaviour
{
    public void SetBubbleOn()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
