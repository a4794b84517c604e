/*
 * On-screen button handlers that steer the player through a shared RollBackPositions. They set its
 * direction string and its retry and grab flags, and they swap the movement multiplier while the
 * player is grabbing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class AndroidMouseScript : MonoBehaviour
{

    public RollBackPositions rollbackpositions;
    void Start()
    {
        Application.targetFrameRate = 30;
    }

    void Update()
    {

    }

    public void Retry()
    {
        rollbackpositions.retryretry = true;
    }

    public void TurnLeft()
    {
        rollbackpositions.direction = "Left";
    }

    public void TurnRight()
    {
        rollbackpositions.direction = "Right";
    }



    public void grab()
    {
        rollbackpositions.grabit = true;
        // Grabbing sets the multiplier to 2.4 except in the three boss scenes, where it keeps its
        // current value; ungrab restores kertoin1 everywhere.
        if (SceneManager.GetActiveScene().name != "ChildBoss" && SceneManager.GetActiveScene().name != "YoungBoss" && SceneManager.GetActiveScene().name != "OldBoss")
        {
            rollbackpositions.movement.kertoin = 2.4f;
        }

    }

    public void releaseLeft()
    {
        // Releasing left resets to Forward only when Right is not set, so releasing left while
        // turning right keeps Right.
        if (rollbackpositions.direction != "Right")
        {
            rollbackpositions.direction = "Forward";
        }
    }

    public void releaseRight()
    {
        if (rollbackpositions.direction != "Left")
        {
            rollbackpositions.direction = "Forward";
        }
    }

    public void ungrab()
    {
        rollbackpositions.grabit = false;
        rollbackpositions.movement.kertoin = rollbackpositions.movement.kertoin1;
    }
}
