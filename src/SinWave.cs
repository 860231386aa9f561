/*
 * Rebuilds a 180-point sine curve for a LineRenderer every frame from the object's transform, so
 * changes to the stretch factors show on the next frame.
 */
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

public class SinWave : MonoBehaviour
{
    public LineRenderer lr;
    private Vector3[] waypoints=new Vector3[180];

    public float stretchfactorY = 0.1f;
   public float stretchfactorX = 0.5f;

    
    private void Start()
    {
        lr = GetComponent<LineRenderer>();
        UpdateWave();

    }

    private void UpdateWave()
    {
      

        // Point i moves 0.002 units along negative right per index, so the curve spans about 0.358
        // units. Its offset along forward is sin(i*0.1*stretchfactorX)*stretchfactorY.
        for (int i = 0; i < 180; i++)
        {
            waypoints[i] = transform.position + i*0.1f*transform.right*(-1)*0.02f+
                           Mathf.Sin(i*0.1f*stretchfactorX) * transform.forward * stretchfactorY;
        }

        lr.SetPositions(waypoints);
      
    }
    private void Update()
    {
        
        UpdateWave();
    }
}
