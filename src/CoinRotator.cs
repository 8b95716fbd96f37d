/*
 * Spins the coin steadily around the X and Z axes.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour
{
    // Self explanatory...
    void Update()
    {
        transform.Rotate(new Vector3(90, 0, 90) * Time.deltaTime);
    }
}
