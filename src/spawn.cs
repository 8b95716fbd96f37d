using System.Collections.Generic;
using UnityEngine;

public class spawn : MonoBehaviour
{
    public GameObject[] tilePrefabs;

    private Transform playerTransform;
    private float spawnZ = 15.0f;
    private float tileLength = 40.0f;
    private int tilesOnScreen = 10;
    private Queue<GameObject> activeTiles = new Queue<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        for (int i = 0; i < tilesOnScreen; i++)
        {
            spawnTile();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After the ten start tiles, spawnZ is 415, so a tile spawns once the player passes z =
        // 15, then 55, and so on. This keeps about ten tiles ahead.
        if (playerTransform.position.z > spawnZ - (tilesOnScreen * (tileLength)))
        {
            spawnTile();
            // Past eleven tiles, the oldest is a tile behind the player.
            if (activeTiles.Count > tilesOnScreen + 1)
            {
                Destroy(activeTiles.Dequeue());
            }
        }
    }

    private void spawnTile(int prefabIndex = -1)
    {
        GameObject go;
        go = Instantiate(tilePrefabs[Random.Range(0, tilePrefabs.GetLength(0))]);
        go.transform.SetParent(transform);
        // Tiles sit end to end along z at x = 0, 40 units apart, starting at z = 15.
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ = spawnZ + tileLength;
        activeTiles.Enqueue(go);
    }
}
