/*
 * Runs one play of the game scene. Start spawns rocks for the saved difficulty, hides the cursor
 * and resets time and flags; each frame Escape toggles pause, or once GameOver is set the
 * game-over screen is shown. Player, Serpiente, background and Player_Ataque read the Pausa and
 * GameOver flags through the static Instance to stop acting. Pause and game over freeze play with
 * Time.timeScale = 0, which is global and survives scene loads, so every button handler sets it
 * back to 1 first. Scene changes go by build index relative to the current scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys itself, so Instance keeps pointing at the
    /// first.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance
    {
        get => instance;
    }
    [Header("Menu")]
    [SerializeField] private GameObject MenuPausa;
    [SerializeField] private GameObject MenuGameOver;
    [SerializeField] private GameObject InterfazJuego;
    [Space]
    [SerializeField] private CursorManager cursorManager;
    /// <summary>
    /// Shared flags polled by other scripts each frame. Player sets GameOver on hitting a rock; in
    /// this class only Start clears it.
    /// </summary>
    [HideInInspector] public bool Pausa;
    [HideInInspector] public bool GameOver;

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

    private void Start()
    {    
        // Rocks are parented to the scene object named Obstaculos, which must exist when Start
        // runs.
        SetObstaculos();
        cursorManager.SetCursorInvisible();
        Time.timeScale = 1;
        Pausa = false;
        GameOver = false;
        MenuPausa.SetActive(false);
        MenuGameOver.SetActive(false);
        InterfazJuego.SetActive(true);
    }

    // Update is called once per frame
    private void Update()
    {
        Menu(); 
    }
    private void Menu()
    {
        // While the run is live, Escape flips Pausa; pausing shows the menu and cursor and freezes
        // time, unpausing reverses all three.
        if (GameOver == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Pausa = !Pausa;

                if (Pausa)
                {
                    MenuPausa.SetActive(true);
                    cursorManager.SetCursorVisible();
                    Time.timeScale = 0;
                }
                else
                {
                    MenuPausa.SetActive(false);
                    Time.timeScale = 1;
                    cursorManager.SetCursorInvisible();
                }
            }
        }else
        {
            // Once GameOver is true this branch runs every frame and reapplies the same state;
            // Escape is ignored from then on.
            InterfazJuego.SetActive(false);
            MenuGameOver.SetActive(true);
            cursorManager.SetCursorVisible();
            Time.timeScale = 0;
        }
    }
    private void SetObstaculos()
    {
        // Both prefabs are loaded by name from a Resources folder.
        var Obstaculo1 = Resources.Load<GameObject>("obstaculo1");
        var Obstaculo2 = Resources.Load<GameObject>("obstaculo2");
        var Obstaculos = GameObject.Find("Obstaculos");
        // LoadData returns null when the ConfigData file does not exist, so settings must be saved
        // before this scene starts.
        switch (SaveLoadSystemData.LoadData<ConfigData>("ConfigData").PiedrasDificultad)
        {
            // Levels 0 to 3 place 4, 7, 12 and 14 rocks, 5 units apart from x = 10 on y = -2; any
            // other value places none.
            case 0: //facil
                {
                    Instantiate(Obstaculo1, new Vector3(10f, -2f, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(15f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(20f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(25f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    break;
                }
            case 1: //normal
                {
                    Instantiate(Obstaculo1, new Vector3(10f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(15f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(20f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(25f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(30f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(35f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(40f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    break;
                }
            case 2: //dificil
                {
                    Instantiate(Obstaculo1, new Vector3(10f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(15f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(20f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(25f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(30f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(35f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(40f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(45f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(50f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(55f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(60f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(65f, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    break;
                }
            case 3: //muy dificil
                {
                    Instantiate(Obstaculo1, new Vector3(10, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(15, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(20, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(25, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(30, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(35, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(40, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(45, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(50, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(55, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(60, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(65, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo1, new Vector3(70, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    Instantiate(Obstaculo2, new Vector3(75, -2, 0f), Quaternion.identity, Obstaculos.transform);
                    break;
                }
        }
}
    public void Restart()
    {
        Time.timeScale = 1;
        cursorManager.SetCursorInvisible();
        // LoadGame loads its own build index + 1, so if the scene before this one runs LoadGame,
        // this reloads the game through it.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void BackMenu()
    {
        Time.timeScale = 1;
        cursorManager.SetCursorVisible();
        // The menu scene must sit two build indexes before this one; the cursor is shown for menu
        // use.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }

    public void Salir()
    {
        Time.timeScale = 1;
        Application.Quit();
    }

    /// <summary>
    /// Resume button handler: the same steps as unpausing with Escape, and it clears Pausa so the
    /// next Escape pauses again.
    /// </summary>
    public void Reanudar() 
    {
        MenuPausa.SetActive(false);
        Time.timeScale = 1;
        cursorManager.SetCursorInvisible();
        Pausa = false;
    }
}
