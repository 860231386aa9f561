using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the dialog flags are static, as in the game: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene from a fresh start, with no dialog flag set.</summary>
public abstract class ShipTest
{
    protected readonly Ship ship;

    protected ShipTest()
    {
        foreach (PublicEnums.DialogFlag flag in Enum.GetValues<PublicEnums.DialogFlag>())
        {
            PublicEnums.SetDialogFlag(flag, false);
        }
        ship = new Ship();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            ship.Do(command);
        }
    }

    protected T Get<T>(string name) => ship.Find(name).GetComponent<T>();

    protected int Count(string name) => Engine.SceneObjects().Count(found => found.name == name);

    /// <summary>Long waits leave the sea out: it costs the most and plays no part in them.</summary>
    protected void WithoutSea()
    {
        ship.Find("Sea").SetActive(false);
    }
}
