// Stand-in for the Unity engine's mesh index formats.
namespace UnityEngine.Rendering;

public enum IndexFormat { UInt16, UInt32 }
