/*
 * Tracks the grabbable object the hand touches and handles lost hitpoints. Entering a trigger
 * tagged Pullo, CollusionObject, CollusionFruit, Tool or TickingBomb sets GrabThisObject and
 * touchMe. StartLoseRollBack takes a hitpoint from PointsScript.instance. On the last hitpoint it
 * raises the death counts, saves the stretch and reloads the scene named in Awake; otherwise it
 * plays Point and starts the death rollback. The scoreboard methods show the board and fill it
 * with or without login data.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HandCollide : MonoBehaviour
{
    public string nameofscene;
    public bool canIContinue;
    public bool touchMe;
    public GameObject GrabThisObject;
    public GameObject thumb;
    public Animator animaattori;
    public bool VoittoKotiin;
    private bool losing;
    private RollBackPositions rollback;

    void Awake()
    {
        nameofscene = SceneManager.GetActiveScene().name;
        rollback = GetComponent<RollBackPositions>();
    }

    public void AllowContinue()
    {
        canIContinue = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string t = other.gameObject.tag;
        if (t == "Pullo" || t == "CollusionObject" || t == "CollusionFruit" || t == "Tool" || t == "TickingBomb")
        {
            touchMe = true;
            GrabThisObject = other.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving an object other than the current target changes nothing: touching A, then B,
        // then leaving A keeps B as the target.
        if (other.gameObject == GrabThisObject)
        {
            touchMe = false;
            GrabThisObject = null;
        }
    }

    public void StartLoseRollBack(bool forced)
    {
        // losing blocks repeat hits until DieFromWalls clears it or a caller passes forced.
        if (losing && !forced)
        {
            return;
        }
        losing = true;
        PointsScript.instance.hitpoints--;
        // With 3 hitpoints a hit leaves 2 and rolls back. With 1 hitpoint it reaches 0 and the
        // scene reloads instead of rolling back.
        if (PointsScript.instance.hitpoints <= 0)
        {
            PlayerPrefs.SetInt("Leveldeaths", PlayerPrefs.GetInt("Leveldeaths") + 1);
            PlayerPrefs.SetInt("Totaldeaths", PlayerPrefs.GetInt("Totaldeaths") + 1);
            PlayerPrefs.SetFloat("Venypituus", rollback.venypituusfloat);
            PlayerPrefs.SetInt("startanimation", 0);
            PlayerPrefs.Save();
            rollback.escape();
            SceneManager.LoadScene(nameofscene);
            return;
        }
        animaattori.SetTrigger("Point");
        rollback.deathrollingback = true;
        rollback.HowFastRollBack = 3;
        rollback.movement.SetVelocityZero();
        rollback.sounds.StretchBackMusicOn();
        rollback.StartCoroutine(rollback.rollbacktopoint());
    }

    public void DieFromWalls()
    {
        losing = false;
    }

    public void GetEndingData()
    {
        ShowScoreBoard().BuildUpTheScoreBoardNOLOGIN();
    }

    public void GetFacebookData(IGraphResult result)
    {
        if (result.Error != null)
        {
            GetEndingData();
            return;
        }
        ShowScoreBoard().BuildUpTheScoreBoard();
    }

    private ScoreBoardScript ShowScoreBoard()
    {
        PointsScript.instance.MakeGraphics();
        GameObject board = GameObject.Find("ScoreBoard");
        board.GetComponent<Animator>().SetTrigger("getu");
        return board.GetComponent<ScoreBoardScript>();
    }
}
