/*
 * Marks a renderer for outlining by registering this component with the OutlineEffect on each
 * camera in Camera.allCameras when enabled, and unregistering it when disabled; ExecuteInEditMode
 * makes this also happen in the editor.
 */
using System.Linq;
using UnityEngine;

namespace cakeslice
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Renderer))]
    public class Outline : MonoBehaviour
    {

        public int color;
        public bool eraseRenderer;

        [HideInInspector]
        public Material[] originalMaterials;
        [HideInInspector]
        public int originalLayer;

        public Renderer Renderer { get; private set; }

        /// <summary>
        /// Awake runs before the first OnEnable, so Renderer is set by the time any effect receives
        /// this outline.
        /// </summary>
        void Awake()
        {
            // Cache renderer
            Renderer = GetComponent<Renderer>();
        }

        void OnEnable()
        {
            // Add self to active outlines in all cameras
            foreach (var e in Camera.allCameras
                .Select(c => c.GetComponent<OutlineEffect>())
                .Where(e => e != null))
            {
                e.AddOutline(this);
            }
        }

        void OnDisable()
        {
            // Remove self from active outlines in all cameras
            foreach (var e in Camera.allCameras
                .Select(c => c.GetComponent<OutlineEffect>())
                .Where(e => e != null))
            {
                e.RemoveOutline(this);
            }
        }
    }
}
