/*
 * Waits for warmup seconds to count down, then spawns one prefab per physics step at the spawner's
 * pose, each with a random material, until limit copies exist.
 */
using System;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public int limit;
    private int index;
    public Rigidbody prefab;
    public Material[] mats;
    public float warmup;

    private void FixedUpdate()
    {
        warmup -= Time.fixedDeltaTime;
        // Only index stops spawning, while warmup keeps decreasing. With limit 50 and a 0.02 s
        // step, spawning lasts one second.
        if (index < limit && warmup<0)
        {
            GameObject nugget = Instantiate(prefab, transform.position, transform.rotation).gameObject;
            nugget.GetComponent<Renderer>().material = mats[UnityEngine.Random.Range(0, mats.Length)];
            index++;
        }
    }
}
