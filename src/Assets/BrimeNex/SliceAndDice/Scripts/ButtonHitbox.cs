/*
 * Limits clicks on a UI element to the shape of its 2D collider rather than its whole rectangle,
 * and, for an object named "SeuraavaSivu", decides at startup whether that button is shown. Awake
 * caches the RectTransform and Collider2D that IsRaycastLocationValid uses each time Unity's
 * raycaster tests a pointer position against this graphic. The availability check compares the
 * active scene name and the saved "levelselect" value against a threshold for each scene. Below
 * the threshold the button is deactivated; at or above it, the scene's back button gets explicit
 * navigation leading right to this button and up to a named level button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity adds both required components when this one is added, so the GetComponent calls in Awake
/// find them.
/// </summary>
[RequireComponent(typeof(RectTransform), typeof(Collider2D))]
public class ButtonHitbox : MonoBehaviour, ICanvasRaycastFilter
{
    Collider2D myCollider;
    RectTransform rectTransform;

    void Awake()
    {
        myCollider = GetComponent<Collider2D>();
        rectTransform = GetComponent<RectTransform>();

        // Only the object with this exact name runs the availability check; other hitboxes just
        // filter raycasts.
        if (this.gameObject.name == "SeuraavaSivu")
        {
            CheckAvailability();
        }
    }

    /// <summary>
    /// Each scene name has its own if/else pair, and at most one pair matches the active scene. For
    /// example, in "Levels7-12" a "levelselect" of 10 is below 12, so the button is hidden, while
    /// 12 or more rewires navigation instead. A missing key reads as 0 from PlayerPrefs.GetInt,
    /// which hides the button in any listed scene. In a scene not listed here, nothing changes.
    /// </summary>
    void CheckAvailability()
    {
        // Uusien levelien avaaminen
        if (SceneManager.GetActiveScene().name == "Levels1-6" && PlayerPrefs.GetInt("levelselect") < 6)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels1-6" && PlayerPrefs.GetInt("levelselect") >= 6)
        {
            print("Jee!, avattu kaikki1-6");
            // Navigation is a struct, so this is a copy. The edited copy has to be assigned back
            // to the button, as the last line of the block does, or the changes are lost.
            Navigation nav = GameObject.Find("BackToMenuButton").GetComponent<Button>().navigation;
            // Unity only honours selectOnRight and selectOnUp in Explicit mode.
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi3").GetComponent<Button>();
            GameObject.Find("BackToMenuButton").GetComponent<Button>().navigation = nav;
        }
        if (SceneManager.GetActiveScene().name == "Levels7-12" && PlayerPrefs.GetInt("levelselect") < 12)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels7-12" && PlayerPrefs.GetInt("levelselect") >= 12)
        {
            print("Jee!, avattu kaikki7-12");
            // From this scene on, the back button is looked up as "BackToButton". It and the named
            // level button must exist, since GameObject.Find returns null for a missing name.
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi9").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }
        if (SceneManager.GetActiveScene().name == "Levels13-18" && PlayerPrefs.GetInt("levelselect") < 19)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels13-18" && PlayerPrefs.GetInt("levelselect") >= 19)
        {
            print("Jee!, avattu kaikki13-19");
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi15").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }
        if (SceneManager.GetActiveScene().name == "Levels20-25" && PlayerPrefs.GetInt("levelselect") < 25)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels20-25" && PlayerPrefs.GetInt("levelselect") >= 25)
        {
            print("Jee!, avattu kaikki20-25");
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi22").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }

        if (SceneManager.GetActiveScene().name == "Levels26-31" && PlayerPrefs.GetInt("levelselect") < 29)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels26-31" && PlayerPrefs.GetInt("levelselect") >= 29)
        {
            print("Jee!, avattu kaikki26-29");
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi27").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }

        if (SceneManager.GetActiveScene().name == "Levels30-35" && PlayerPrefs.GetInt("levelselect") < 36)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels30-35" && PlayerPrefs.GetInt("levelselect") >= 36)
        {
            print("Jee!, avattu kaikki 30-35");
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi33").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }

        if (SceneManager.GetActiveScene().name == "Levels37-42" && PlayerPrefs.GetInt("levelselect") < 42)
        {
            this.gameObject.SetActive(false);
        }

        else if (SceneManager.GetActiveScene().name == "Levels37-42" && PlayerPrefs.GetInt("levelselect") >= 42)
        {
            print("Jee!, avattu kaikki 37-42");
            Navigation nav = GameObject.Find("BackToButton").GetComponent<Button>().navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnRight = this.gameObject.GetComponent<Button>();
            nav.selectOnUp = GameObject.Find("Kenttanappi39").GetComponent<Button>();
            GameObject.Find("BackToButton").GetComponent<Button>().navigation = nav;
        }

    }

    /// <summary>
    /// Returns false when the screen point misses the rectangle's plane or lands outside the
    /// collider. The raycast then skips this element and can reach whatever lies behind it.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        Vector3 worldPoint = Vector3.zero;
        bool isInside = RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPos, eventCamera, out worldPoint);

        // This checks whether you're actually in the collider of the button
        if (isInside)
        {
            // The world-space point is needed because Collider2D.OverlapPoint tests in world
            // coordinates.
            isInside = myCollider.OverlapPoint(worldPoint);
        }

        return isInside;
    }
}
