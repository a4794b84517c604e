using System;
using Facebook.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, logged out, with the example's final level registered.
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
        FB.LogOut();
        OldBossScene.Register();
    }

    /// <summary>No script threw while the test ran.</summary>
    public void Dispose()
    {
        Assert.Empty(Host.errors);
    }

    protected static RollBackPositions Hand => GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>();

    protected static GameObject Make(string name, params Type[] components) => Tagged(name, "Untagged", components);

    /// <summary>A scene object with a collider (a box unless another is given), so that the physics messages reach it.</summary>
    protected static GameObject Tagged(string name, string tag, params Type[] components)
    {
        GameObject made = OldBossScene.Make(name, null, tag, components);
        if (made.GetComponent<Collider2D>() == null)
        {
            made.AddComponent<BoxCollider2D>();
        }
        return made;
    }

    protected static GameObject Storage() => OldBossScene.MakeScoreStorage("Pelaaja");

    /// <summary>Loads the final level, presses Play! and a key, and runs until the arm is out.</summary>
    protected static void PlayLevel()
    {
        Storage();
        Host.Load(OldBossScene.Name);
        Host.RunFor(1f);
        PointsScript.instance.NextSceneGo();
        Host.RunFor(2.5f);
        Tap(KeyCode.Space);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon));
        Host.RunFor(1.5f);
    }

    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
    }

    /// <summary>Z on an object the hand touches, held until the arm is back at its start.</summary>
    protected static void PullHome(GameObject thing)
    {
        Host.Trigger("Enter", Hand.gameObject, thing);
        Host.Press(KeyCode.Z);
        Host.Frame();
        Assert.True(Host.RunUntil(() => !Hand.rollingback));
        Host.Release(KeyCode.Z);
    }
}
