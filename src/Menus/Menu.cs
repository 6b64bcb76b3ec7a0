/*
 * Drives the main menu panels. Start shows only the start panel and displays the stored high
 * score. The buttons switch to the options or skins panel, load the next scene, or quit.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
namespace Menus
{
    public class Menu : MonoBehaviour
    {
        public GameObject StartP = null;
        public GameObject OpcionesP = null;
        public GameObject SkinsP = null;
        public TextMeshProUGUI HighScore = null;
        [HideInInspector]public bool Opciones;
        [HideInInspector]public bool Skins;
        private void Start()
        {
            StartP.SetActive(true);
            OpcionesP.SetActive(false);
            SkinsP.SetActive(false);

        // Creates an empty GameData save the first time, so the read below always has something to
        // load.
        if (SaveLoadSystemData.LoadData<GameData>("GameData") == null) {
            SaveLoadSystemData.SaveData(new GameData(), "GameData");
        }

        HighScore.text = SaveLoadSystemData.LoadData<GameData>("GameData").HightScore.ToString();
        }
        public void StartB()
        {
            // Loads the scene one build index after the current one, so the game scene must follow
            // the menu in the build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        public void OpcionesB()
        {
            StartP.SetActive(false);
            OpcionesP.SetActive(true);
            Opciones = true;

            HighScore.gameObject.transform.parent.gameObject.SetActive(false);
        }
        public void SkinsB()
        {
            StartP.SetActive(false);
            SkinsP.SetActive(true);
            Skins = true;

            HighScore.gameObject.transform.parent.gameObject.SetActive(false);
        }
        public void SalirB()
        {
            Application.Quit();
        }

    }
}
