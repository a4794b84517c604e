/*
 * Drives the OldBoss level as a scripted player. It registers the scene, makes the score storage
 * and loads the level, then alternates host time steps, simulated key presses and forced trigger
 * contacts, printing the stretch, hitpoints and deaths along the way. Each wait either runs a
 * fixed time or polls a condition on the hand, the bottle or the scene. The run ends once the next
 * scene has loaded and the host's error count is printed.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the final level through as a player would, printing what the game shows and keeps.
public static class Program
{
    /// <summary>
    /// Looked up by the Player tag on each use, so it finds whichever hand exists now, including
    /// one made after HandCollide reloads the scene.
    /// </summary>
    static RollBackPositions Hand => GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>();

    static void Say(string step)
    {
        Console.WriteLine("== " + step + " | stretch " + GameObject.Find("Dist").GetComponent<UnityEngine.UI.Text>().text + " m, hitpoints "
            + PointsScript.instance.hitpoints + ", deaths " + PlayerPrefs.GetInt("Leveldeaths"));
    }

    public static void Main()
    {
        Host.Reset();
        OldBossScene.Register();
        GameObject storage = OldBossScene.MakeScoreStorage("Pelaaja");
        Host.Load(OldBossScene.Name);
        Host.RunFor(1f);
        Console.WriteLine("== Intro page: " + GameObject.Find("TextNext").GetComponent<UnityEngine.UI.Text>().text);
        PointsScript.instance.NextSceneGo();
        Host.RunFor(2.5f);
        Console.WriteLine("== Ready: press a key");
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Host.RunUntil(() => Hand.movement.movementon);
        Host.RunFor(1.5f);
        Say("The arm comes out");
        Host.Press(KeyCode.LeftArrow);
        Host.RunFor(0.5f);
        Host.Release(KeyCode.LeftArrow);
        Say("Left turns the hand to " + Hand.transform.rotation.zAngle.ToString("0") + " degrees");
        Host.RunFor(0.5f);
        // The wait below depends on this hit starting a rollback, since StartLoseRollBack sets
        // deathrollingback true; if nothing set it, the wait ends at once.
        Host.Trigger("Enter", GameObject.Find("Ballero"), Hand.gameObject);
        Say("A ball hits the arm");
        Host.RunUntil(() => !Hand.deathrollingback);
        Say("Rolled back to the start at " + Hand.transform.position);
        Host.RunUntil(() => Hand.movement.movementon);
        Host.RunFor(1f);
        Say("Out again");
        // HandCollide makes the bottle its grab target only if the bottle carries a tag it
        // accepts, such as Pullo.
        Host.Trigger("Enter", Hand.gameObject, GameObject.Find("Bottle"));
        Host.Press(KeyCode.Z);
        Host.Frame();
        // DropObject clears the bottle's parent, so this waits until the hand has let go and its
        // rollback has finished, with Z held until then.
        Host.RunUntil(() => GameObject.Find("Bottle").transform.parent == null && !Hand.rollingback);
        Host.Release(KeyCode.Z);
        Say("Z pulled the bottle home");
        Host.RunUntil(() => GameObject.Find("Bileet!").GetComponent<UnityEngine.UI.Image>().color.a == 1f);
        // MyInfo is indexed by build index minus 11, so build index 58 reads entry 47.
        Console.WriteLine("== Level cleared: best stretch stored for level 45: " + storage.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]
            + " m, fewest deaths " + PlayerPrefs.GetInt("OldBossdeaths") + ", top three: " + GameObject.Find("Top1").GetComponent<FriendTaulu>().nimite.text
            + ", " + GameObject.Find("Top2").GetComponent<FriendTaulu>().nimite.text + ", " + GameObject.Find("Top3").GetComponent<FriendTaulu>().nimite.text);
        PointsScript.instance.NextSceneGo();
        Host.RunUntil(() => SceneManager.GetActiveScene().buildIndex != OldBossScene.BuildIndex);
        Host.Frame();
        Console.WriteLine("== Next: build index " + SceneManager.GetActiveScene().buildIndex + " loaded; errors: " + Host.errors.Count);
    }
}
