using UnityEngine;

public class CameraMovement : MonoBehaviour
{

    /*This function allows the camera to follow the player*/
    public GameObject player;
    Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the starting z gap to the player, shifted 0.3 forward.
        offset.z = transform.position.z - player.transform.position.z;
        offset.z = offset.z + 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        // x is pinned at 0, so lane hops don't move the camera.
        transform.position = new Vector3(0, transform.position.y, player.transform.position.z + offset.z);
    }

}
