/*
 * Moves the ball forward every frame and switches it between two lanes on a Space press or a new
 * single touch.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    private Rigidbody rb;
    public int Speed;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // At x of 0 or less the ball moves 2.5 right, otherwise 2.5 left, so it alternates between
        // two lanes 2.5 apart.
        if (Input.GetKeyDown(KeyCode.Space) && gameObject.transform.position.x <= 0)
        {
            gameObject.transform.Translate(new Vector3(2.5f, 0, 0));
        }
        else if (Input.GetKeyDown(KeyCode.Space) && gameObject.transform.position.x >= 0)
        {
            gameObject.transform.Translate(new Vector3(-2.5f, 0, 0));
        }



        if (Input.touchCount == 1 && gameObject.transform.position.x <= 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                gameObject.transform.Translate(new Vector3(2.5f, 0, 0));
            }
        }
        else if (Input.touchCount == 1 && gameObject.transform.position.x >= 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                gameObject.transform.Translate(new Vector3(-2.5f, 0, 0));
            }
        }

        // Scaling by deltaTime makes Speed a per-second rate, whatever the frame rate.
        transform.Translate(Vector3.forward * Speed * Time.deltaTime);
    }
}
