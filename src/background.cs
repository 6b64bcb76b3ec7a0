/*
 * Scrolls a background piece left through its Rigidbody2D and stops it while paused or over; past
 * -SizeX it jumps 2 * SizeX right, e.g. SizeX 20 moves x = -20 to 20.
 */
using UnityEngine;

public class background : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidbody2d;
    [SerializeField] private float Velocidad;
    [SerializeField] private float SizeX;

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false)
        {
            rigidbody2d.velocity = Vector2.left * Velocidad;

            if (transform.position.x <= -SizeX)
            {
                transform.Translate(new Vector3(SizeX * 2, 0, 0));
            }
        }
        else 
        {
            rigidbody2d.velocity = Vector2.zero;
        }
    }
}
