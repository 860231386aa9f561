// Stand-in for the outline package's camera component: it keeps the outlines that register with
// it. Drawing them is the renderer's work, and there is none here.
using System.Collections.Generic;
using UnityEngine;

namespace cakeslice
{
    public class OutlineEffect : MonoBehaviour
    {
        public List<Outline> outlines = new();

        public void AddOutline(Outline outline)
        {
            if (!outlines.Contains(outline))
            {
                outlines.Add(outline);
            }
        }

        public void RemoveOutline(Outline outline)
        {
            outlines.Remove(outline);
        }
    }
}
