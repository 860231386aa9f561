// Stand-in for the Unity engine's cameras, renderers, meshes and audio. Nothing is drawn or played:
// renderers and meshes keep their values, and a sound prints its clip and the listener's volume.
using System;
using System.Linq;

namespace UnityEngine;

/// <summary>Camera.main is the first enabled camera of the scene.</summary>
public class Camera : Behaviour
{
    public static Camera main => allCameras.FirstOrDefault();
    public static Camera[] allCameras => Engine.Live<Camera>().Where(camera => camera.enabled).ToArray();
}

public class Material : Object
{
    public Color color = Color.white;

    public Material(string name)
    {
        this.name = name;
    }

    public Material(Material source)
    {
        name = source.name;
        color = source.color;
    }
}

public class Renderer : Component
{
    public Material sharedMaterial;
    bool ownMaterial;

    /// <summary>The first read gives this renderer its own copy of its material, as Unity does.</summary>
    public Material material
    {
        get
        {
            if (!ownMaterial && sharedMaterial != null)
            {
                sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                ownMaterial = true;
            }
            return sharedMaterial;
        }
        set
        {
            sharedMaterial = value;
            ownMaterial = true;
        }
    }
}

public class MeshRenderer : Renderer { }

public class SpriteRenderer : Renderer
{
    public Color color = Color.white;
}

public class LineRenderer : Renderer
{
    Vector3[] positions = new Vector3[0];

    public int positionCount => positions.Length;

    public void SetPositions(Vector3[] points)
    {
        positions = (Vector3[])points.Clone();
    }

    public Vector3 GetPosition(int index) => positions[index];
}

public class MeshFilter : Component
{
    public Mesh mesh;
}

/// <summary>
/// Keeps the arrays it is given; like Unity it hands out copies of them, and with 16-bit indices it
/// refuses more than 65535 vertices.
/// </summary>
public class Mesh : Object
{
    Vector3[] vertexArray = new Vector3[0], normalArray = new Vector3[0];
    int[] triangleArray = new int[0];

    public Rendering.IndexFormat indexFormat;

    public Vector3[] vertices
    {
        get => (Vector3[])vertexArray.Clone();
        set
        {
            if (indexFormat == Rendering.IndexFormat.UInt16 && value.Length > 65535) Debug.Log("Mesh.vertices is too large for 16-bit indices");
            else vertexArray = value;
        }
    }
    public Vector3[] normals { get => (Vector3[])normalArray.Clone(); set => normalArray = value; }
    public int[] triangles { get => (int[])triangleArray.Clone(); set => triangleArray = value; }

    /// <summary>Bounds serve culling, and nothing is drawn here, so none are kept.</summary>
    public void RecalculateBounds() { }
}

public class AudioClip : Object
{
    public AudioClip(string name)
    {
        this.name = name;
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public void Play()
    {
        Console.WriteLine($"{name} plays {clip?.name} at volume {AudioListener.volume:0.##}");
    }
}

public static class AudioListener
{
    public static float volume = 1f;
}
