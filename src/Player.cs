/*
 * Controls the runner: sideways movement and facing, one jump until the ground is touched again, a
 * point when a downward ray passes over a rock, and the end of the run on touching a rock. Input
 * and ray checks run in Update and movement in FixedUpdate, both only while GameManager reports
 * neither pause nor game over. The name label above the player is refreshed every frame even then.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [Header("Movimiento")]
    public float fuerzaSalto;
    public float velocidad;

    [Header("Componentes")]
    public Rigidbody2D rigidbody2d;
    public Animator animator;

    [Header("RayCast")]
    public float distancia;

    RaycastHit2D rchit;

    [Space]
    [SerializeField] private TextMesh PlayerUserName;

    bool blockearsalto;

    private float Horizontal;
    private void Update()
    {
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false)
        {
            Horizontal = Input.GetAxis("Horizontal");
            Jump();
            RaycasPuntos();
        }
        // Reads the ConfigData file every frame to fetch the name, and places the label 0.7 units
        // above the player.
        SetPlayerUserName();
    }
    private void FixedUpdate()
    {
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false)
        {
            Move();
        }
    }
    void Move()
    {
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            // The sign of the x scale flips the sprite to face the pressed direction.
            transform.localScale = new Vector3(1, 1, 0);
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.localScale = new Vector3(-1, 1, 0);
        }
        // Horizontal comes from GetAxis in Update, in -1 to 1; fixedDeltaTime is used because this
        // runs in FixedUpdate.
        transform.Translate(Horizontal * Time.fixedDeltaTime * velocidad, 0, 0);
    }
    private void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) && blockearsalto == false)
        {
            animator.SetBool("Saltando", true);
            rigidbody2d.AddForce(Vector2.up * fuerzaSalto);
            // Further jumps stay blocked until OnCollisionEnter2D sees the ground.
            blockearsalto = true;
        }
    }
    private void RaycasPuntos()
    {
        // Casts distancia units down from the player's origin; only the first collider hit is
        // checked.
        rchit = Physics2D.Raycast(transform.position, Vector2.down, distancia);

        if (rchit.collider != null)
        {
            Debug.Log(rchit.collider.tag);
            if (rchit.collider.CompareTag("obstaculo"))
            {
                Debug.DrawRay(transform.position, Vector2.down * distancia, Color.green);
                ManageData.Instance.AddScore();
                // Retagging stops the same rock scoring on later frames; obstaculos restores the
                // tag when it wraps around.
                rchit.collider.tag = "obstaculo1";
            }
            if (rchit.collider.CompareTag("Suelo"))
            {
                Debug.DrawRay(transform.position, Vector2.down * distancia, Color.red);
            }
        }
    }
    void SetPlayerUserName() 
    {
        PlayerUserName.text = SaveLoadSystemData.LoadData<ConfigData>("ConfigData").UserName;
        PlayerUserName.gameObject.transform.position = transform.position + new Vector3(0,0.7f,0);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Suelo"))
        {
            animator.SetBool("Saltando", false);
            blockearsalto = false;
        }
        // Both tags end the run, so an already scored rock still counts.
        if (collision.gameObject.CompareTag("obstaculo") || collision.gameObject.CompareTag("obstaculo1"))
        {
            GameManager.Instance.GameOver = true;
        }
    }
}
