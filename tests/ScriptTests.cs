/*
 * Checks per-frame behaviour: the sea mesh's moving heights, the sine wave's line points, the
 * nugget spawner's timing and limit, and how outlines register with camera effects.
 */
using System.Linq;
using cakeslice;
using UnityEngine;
using Xunit;

public class ScriptTests : ShipTest
{
    [Fact]
    public void WaterIsACentredGridWhoseHeightsMoveWithinTheNoiseLayers()
    {
        Mesh mesh = Get<MeshFilter>("Sea").mesh;
        Vector3[] before = mesh.vertices;
        // The vertex count 150 × 150 × 6 = 135 000 means six vertices for each of 150 × 150 cells,
        // with x starting at -75 and z ending at 75 around the centre.
        Assert.Equal(150 * 150 * 6, before.Length);
        Assert.Equal(-75f, before.Min(vertex => vertex.x));
        Assert.Equal(75f, before.Max(vertex => vertex.z));

        Do("wait 0.5");
        Vector3[] after = mesh.vertices;
        Assert.Contains(Enumerable.Range(0, after.Length), i => after[i].y != before[i].y);
        Assert.All(after, vertex => Assert.InRange(vertex.y, -0.25f, 0.25f));
        // The stored normal of the third vertex must equal the cross product of the first
        // triangle's edges, and it must point up.
        Vector3 normal = Vector3.Cross(after[1] - after[0], after[2] - after[0]);
        Assert.Equal(normal, mesh.normals[2]);
        Assert.True(normal.y > 0f);
    }

    [Fact]
    public void SinWaveDrawsItsPointsAlongRightAndForwardEachFrame()
    {
        // The antenna is turned 90° so that the points are checked against the wave's own right
        // and forward, not world axes.
        Get<Transform>("Antenna").Rotate(0f, 90f, 0f);
        var wave = Get<SinWave>("MasterWave");
        wave.stretchfactorX = 2f;
        wave.stretchfactorY = 0.3f;
        Do("wait 0.02");

        LineRenderer line = wave.lr;
        Assert.Equal(180, line.positionCount);
        foreach (int i in new[] { 0, 7, 179 })
        {
            // Point i steps i × 0.002 against right, plus sin(i × 0.1 × stretchX) × stretchY along
            // forward. For example, i = 7 gives 0.014 back and sin(1.4) × 0.3 ≈ 0.296 forward.
            Vector3 expected = wave.transform.position - i * 0.002f * wave.transform.right +
                               Mathf.Sin(i * 0.1f * 2f) * 0.3f * wave.transform.forward;
            Assert.Equal(expected, line.GetPosition(i));
        }
    }

    [Fact]
    public void SpawnerWaitsOutItsWarmupThenDropsOneBodyAStepUpToItsLimit()
    {
        ship.Find("NuggetSpawner1").SetActive(true);
        int steps = 0;
        // The first nugget appears after 50 or 51 frames. After that, each frame adds exactly one
        // until there are ten, and a further second adds none.
        for (; Count("Nugget(Clone)") == 0; steps++)
        {
            Engine.Frame();
        }
        Assert.InRange(steps, 50, 51);
        for (int made = 2; made <= 10; made++)
        {
            Engine.Frame();
            Assert.Equal(made, Count("Nugget(Clone)"));
        }
        Do("wait 1");
        Assert.Equal(10, Count("Nugget(Clone)"));
        Assert.All(Engine.SceneObjects().Where(found => found.name == "Nugget(Clone)"),
            nugget => Assert.Contains(nugget.GetComponent<Renderer>().material.name, new[] { "Gold", "Silver" }));
    }

    [Fact]
    public void OutlineRegistersWithTheEffectOfEachEnabledCamera()
    {
        var lamp = Get<Outline>("Lamp");
        var effect = Get<OutlineEffect>("Camera");
        var second = new GameObject("SecondCamera");
        second.AddComponent<Camera>();
        var secondEffect = second.AddComponent<OutlineEffect>();
        // The lamp is listed only by the effect that existed when it was enabled. The second
        // effect receives it only after the lamp is enabled again.
        Assert.Equal(new[] { lamp }, effect.outlines);

        lamp.enabled = false;
        Assert.Empty(effect.outlines);
        lamp.enabled = true;
        Assert.Equal(new[] { lamp }, secondEffect.outlines);

        // Disabling the lamp removes it from the effect on the enabled camera, while the disabled
        // camera's effect keeps it.
        second.GetComponent<Camera>().enabled = false;
        lamp.enabled = false;
        Assert.Empty(effect.outlines);
        Assert.Equal(new[] { lamp }, secondEffect.outlines);
    }
}
