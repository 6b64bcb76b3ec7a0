using UnityEngine;

/// <summary>
/// Rock that scrolls left and respawns ahead at a random distance.
/// </summary>
public class obstaculos : MonoBehaviour
{
    [SerializeField] private float velocidad;
    /// <summary>
    /// Static and shared by every rock: each Start adds the difficulty step, so the spawn range
    /// grows with rock count. For example, 4 rocks on easy give 5 + 4×6 = 29.
    /// </summary>
    private static int PositionCantMax = 5;
    private static int CantidadObstaculos;
    private bool setPositionInitial = true;
    public obstaculos()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        // The count is only ever incremented. Static fields are not reset when a scene reloads,
        // so OnDestroy sets PositionCantMax back to 5 when the scene's rocks are unloaded.
        CantidadObstaculos++;
        switch (SaveLoadSystemData.LoadData<ConfigData>("ConfigData").PiedrasDificultad) 
        {
            case 0: //facil
                {
                    PositionCantMax += 6;
                    break;
                }
            case 1: //normal
                {
                    PositionCantMax += 5;
                    break;
                }
            case 2: //dificil
                {
                    PositionCantMax += 2;
                    break;
                }
            case 3: //muy dificil
                {
                    PositionCantMax += 1;
                    break;
                }
        }
    
}

    private void Update()
    {
        SetPositionInitial();
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false)
        {
            transform.Translate(Vector3.left * velocidad * Time.deltaTime);
            if (transform.position.x <= -10)
            {
                // le decimos que aparezca en diferentes posiciones
                float randomPosition = Random.Range(9.55f, PositionCantMax + 2);
                transform.position = new Vector3(randomPosition, -2, 0);
                // This restores the scoring tag that the Player changed to "obstaculo1".
                gameObject.tag = "obstaculo";
            }
        }
    }
    // el rango vuelve a empezar para la siguiente partida
    private void OnDestroy()
    {
        PositionCantMax = 5;
    }
    // le decimos cueal va hacer su posiscion inial al iniciar el juego para alejar un poco a los obstaculos
    void SetPositionInitial()
    {
        if (setPositionInitial == true)
        {
            float randomPosition = Random.Range(9.55f, PositionCantMax+7);
            transform.position = new Vector3(randomPosition, -2, 0);
            setPositionInitial = false;
        }
    }
}
