/*
 * Keeps the camera at its starting offset from the player, e.g. camera (0,0,-10), player (2,1,0)
 * keeps (-2,-1,-10).
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public GameObject player;
    private Vector3 offset;

    private void Start()
    {
        offset = transform.position - player.transform.position;
    }
    private void Update()
    {
        transform.position = player.transform.position + offset;
    }
}
