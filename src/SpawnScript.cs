/*
 * Spawns a random prefab from obj at this position, then schedules itself again after a random
 * delay that shrinks with each spawn.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour
{

    public GameObject[] obj;
    private float spawnMin = 1.3f;
    private float spawnMax = 1.3f;
    private float currentMin = 1.8f;
    private float currentMax = 2.2f;
    private float decrement = 0.05f;

    private BallMovement movement;


    // Start is called before the first frame update
    void Start()
    {
        Spawn();
    }

    void Spawn()
    {
        Instantiate(obj[Random.Range(0, obj.GetLength(0))], transform.position, Quaternion.identity);

        // Each bound drops by 0.05 per spawn until it falls below 1.3, so the delay range narrows
        // from 1.8–2.2 to about 1.3.
        if (currentMin >= spawnMin)
        {
            currentMin -= decrement;
        }
        if (currentMax >= spawnMax)
        {
            currentMax -= decrement;
        }
        Invoke("Spawn", (Random.Range(currentMin, currentMax)));
    }

}
