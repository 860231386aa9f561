/*
 * When R is pressed and a camera ray hits lmask within reach, places a random sticker prefab on
 * the hit surface with a random color from validColors and a random roll.
 */
using System;
using UnityEngine;

public class Sticker : MonoBehaviour
{
    public Transform[] sticker;
    public float reach = 0.5f;
    public Color[] validColors;
    private int index = 1;
    public LayerMask lmask;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R) &&
            Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, reach,
                lmask))
        {
            Transform newSticker = Instantiate(sticker[UnityEngine.Random.Range(0, sticker.Length)],
                hit.point + hit.normal * 0.01f, Quaternion.LookRotation(hit.normal, Vector3.up));
            newSticker.GetComponent<SpriteRenderer>().color = validColors[UnityEngine.Random.Range(0, validColors.Length)];
            // Random roll of up to 40 degrees either way around the sticker's facing axis.
            newSticker.Rotate(0f,0f,UnityEngine.Random.Range(-40f,40f));
            index++;
        }
    }
}
