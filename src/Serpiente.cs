/*
 * Moves an enemy snake left along y = -2, hopping when a side ray meets a rock, and sends it back
 * to a random x on the right when it passes x = -10 or loses its two lives, the latter giving two
 * points. Only the first instance survives Awake. On its first active frame it is placed between
 * 40 and PositionCantMax. Movement and checks stop while the game is paused or over.
 */
using System.Security.Cryptography;
using UnityEngine;

public class Serpiente : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidbody2d;
    [SerializeField] private float FuerzaSalto;
    [SerializeField] private float velocidad;
   
    [HideInInspector]
    public int Vida = 2;
    [SerializeField] private float RadioRayCast;
    [SerializeField] private float obsetRycast;

    private static Serpiente instance;
    public static Serpiente Instance
    {
        get => instance;
    }
    /// <summary>
    /// Grows by 5 in Start; one per snake, so each load of the scene starts again from 40.
    /// </summary>
    private int PositionCantMax = 40;
    private static int CantidadObstaculos;
    private float randomPosition;
    RaycastHit2D IzquierdaRCH2D;
    RaycastHit2D DerechaRCH2D;

    /// <summary>
    /// Makes the first-frame placement happen once, after Start has raised PositionCantMax.
    /// </summary>
    bool setPositionInitial = true;
    bool move = true;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        CantidadObstaculos++;
        PositionCantMax += 5;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false) 
        {
           
            SetPositionInitial();
            VerificarRayCastIzquierdo();
            VerificarRayCastDerecho();
            if (move == true ) 
            {
                Move(Vector3.left, velocidad);
            }
            if(Vida <= 0)
            {
                ManageData.Instance.AddScore();
                ManageData.Instance.AddScore();
                // The integer overload excludes the upper bound, so the new x is a whole number
                // from 45 to 64.
                randomPosition = Random.Range(45, 65);
                Vida = 2;
                Respawn();
            }
            if (transform.position.x <= -10)
            {
                randomPosition = Random.Range(45, 65);
                Respawn();
            }
        }
    }
    // le decimos cueal va hacer su posiscion inial al iniciar el juego para alejar un poco a los obstaculos
    void SetPositionInitial()
    {
        if (setPositionInitial == true)
        {
            // With PositionCantMax at 45 after Start, the integer overload gives x from 40 to 44.
            randomPosition = Random.Range(40, PositionCantMax);
            Respawn();
            setPositionInitial = false;
        }
    }
    private void Respawn()
    {
        
        transform.position = new Vector3(randomPosition, -2, 0);
    }
    void VerificarRayCastIzquierdo()
    {
        // The ray starts obsetRycast below the snake.
        IzquierdaRCH2D = Physics2D.Raycast(transform.position + Vector3.down * obsetRycast, Vector2.left, RadioRayCast);
        Debug.DrawRay(transform.position + Vector3.down * obsetRycast, Vector2.left * RadioRayCast, Color.red);
      
        if (IzquierdaRCH2D.collider != null)
        {
            Debug.Log(IzquierdaRCH2D.collider.tag);

            if (IzquierdaRCH2D.collider.CompareTag("obstaculo") || IzquierdaRCH2D.collider.CompareTag("obstaculo1"))
            {
                Debug.DrawRay(transform.position + Vector3.down * obsetRycast, Vector2.left * RadioRayCast, Color.green);
                move = false;
                // Force is added on every frame the ray touches a rock, plus a further leftward
                // step at 2.7 units per second.
                Jump(FuerzaSalto);
                Move(Vector3.left, 2.7f);
            }
            move = true;
        }
    }
    void VerificarRayCastDerecho()
    {
        DerechaRCH2D = Physics2D.Raycast(transform.position + Vector3.down * obsetRycast, Vector2.right, RadioRayCast);
        Debug.DrawRay(transform.position + Vector3.down * obsetRycast, Vector2.right * RadioRayCast, Color.red);

        if (DerechaRCH2D.collider != null)
        {
            Debug.Log(DerechaRCH2D.collider.tag);

            if (DerechaRCH2D.collider.CompareTag("obstaculo") || DerechaRCH2D.collider.CompareTag("obstaculo1"))
            {
                Debug.DrawRay(transform.position + Vector3.down * obsetRycast, Vector2.right * RadioRayCast, Color.green);
                move = false;
                Jump(FuerzaSalto);
                // A negative speed along right moves the snake left at 5 units per second.
                Move(Vector3.right, -5f);
            }
            move = true;
        }
    }
    void Move(Vector3 Direction, float Velocidad) 
    {
        // Scaling by deltaTime makes Velocidad units per second.
        transform.Translate(Direction * Velocidad * Time.deltaTime);
    }
    void Jump(float Fuerza) 
    {
        rigidbody2d.AddForce(Vector2.up * Fuerza);
    }
}
