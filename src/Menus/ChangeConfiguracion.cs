/*
 * Switches the settings screen between three tabs (general settings, controls and gameplay) and
 * remembers the last one chosen. Start reads the saved tab index (0, 1 or 2) from
 * DataManager.LoadData and applies the same look that the Configuracion, Controles and GamePlay
 * handlers apply when a tab is picked. Each handler also writes its index into
 * DataManager.Instance.data and calls SaveData, so the next Start reopens that tab. In every state
 * the selected button is white with black text and its EventTrigger is disabled, while the other
 * two are black with white text and keep their triggers. Volver leaves the screen by toggling
 * panels held by the Menu reference.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;


namespace Menus
{
    public class ChangeConfiguracion : MonoBehaviour
    {
        /// <summary>
        /// The button, label and trigger fields of one tab are always changed together, so a field
        /// left empty in the Inspector makes Start and every tab handler fail when they reach it.
        /// </summary>
        [Header("Botones y Textos")]
        [SerializeField]
        Button ConfiguracionCB;
        [SerializeField]
        TextMeshProUGUI ConfiguracionCT;
        [SerializeField]
        EventTrigger ConfiguracionCET;

        [Space][SerializeField]
        Button ControlesCB;
        [SerializeField]
        TextMeshProUGUI ControlesCT;
        [SerializeField]
        EventTrigger ControlesCET;

        [Space][SerializeField]
        Button GamePlayCB;
        [SerializeField]
        TextMeshProUGUI GamePlayCT;
        [SerializeField]
        EventTrigger GamePlayCET;

        /// <summary>
        /// Only one of these panels is active after Start (for a saved index of 0 to 2) or after
        /// any tab handler.
        /// </summary>
        [Header("Menus de Configuracion")]
        [SerializeField]
        GameObject MenuConfiguracion;
        [SerializeField]
        GameObject MenuControles;
        [SerializeField]
        GameObject MenuGamePlay;

        /// <summary>
        /// Supplies the main-menu panels that Volver switches back to.
        /// </summary>
        [SerializeField]
        Menu menu;


        private void Start()
        {
            // The loaded value picks the tab: a saved 1, for example, highlights Controles,
            // disables ControlesCET and shows MenuControles.
            switch (DataManager.Instance.LoadData().ConfiguracionMenu)
            {
                case 0:
                    ConfiguracionCB.image.color = Color.white;
                    ConfiguracionCT.color = Color.black;

                    ControlesCB.image.color = Color.black;
                    ControlesCT.color = Color.white;

                    GamePlayCB.image.color = Color.black;
                    GamePlayCT.color = Color.white;

                    // A disabled EventTrigger receives no pointer events from the event system, so
                    // the tab already selected does not react to them.
                    ConfiguracionCET.enabled = false;
                    ControlesCET.enabled = true;
                    GamePlayCET.enabled = true;


                    MenuConfiguracion.SetActive(true);
                    MenuControles.SetActive(false);
                    MenuGamePlay.SetActive(false);
                    break;

                case 1:
                    ControlesCB.image.color = Color.white;
                    ControlesCT.color = Color.black;

                    ConfiguracionCB.image.color = Color.black;
                    ConfiguracionCT.color = Color.white;

                    GamePlayCB.image.color = Color.black;
                    GamePlayCT.color = Color.white;

                    ConfiguracionCET.enabled = true;
                    ControlesCET.enabled = false;
                    GamePlayCET.enabled = true;

                    MenuControles.SetActive(true);
                    MenuConfiguracion.SetActive(false);
                    MenuGamePlay.SetActive(false);
                    break;

                case 2:
                
                    GamePlayCB.image.color = Color.white;
                    GamePlayCT.color = Color.black;

                    ControlesCB.image.color = Color.black;
                    ControlesCT.color = Color.white;

                    ConfiguracionCB.image.color = Color.black;
                    ConfiguracionCT.color = Color.white;

                    ConfiguracionCET.enabled = true;
                    ControlesCET.enabled = true;
                    GamePlayCET.enabled = false;

                    MenuGamePlay.SetActive(true);
                    MenuControles.SetActive(false);
                    MenuConfiguracion.SetActive(false);
                    break;

                // Any other saved value leaves buttons, triggers and panels exactly as they are
                // set up in the scene.
                default:

                    break;
            }
        }

        /// <summary>
        /// Shows StartP and hides OpcionesP on the Menu object, then brings back the score display.
        /// </summary>
        public void Volver()
        {
            menu.StartP.SetActive(true);
            menu.OpcionesP.SetActive(false);
            // The parent of HighScore's GameObject is activated rather than HighScore itself, so
            // the whole container around the score is shown again.
            menu.HighScore.gameObject.transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Gives the same result as case 0 in Start, then stores 0 so Start restores this tab.
        /// </summary>
        public void Configuracion()
        {
            ConfiguracionCB.image.color = Color.white;
            ConfiguracionCT.color = Color.black;

            ControlesCB.image.color = Color.black;
            ControlesCT.color = Color.white;

            GamePlayCB.image.color = Color.black;
            GamePlayCT.color = Color.white;

            MenuConfiguracion.SetActive(true);
            MenuControles.SetActive(false);
            MenuGamePlay.SetActive(false);

            ConfiguracionCET.enabled = false;
            ControlesCET.enabled = true;
            GamePlayCET.enabled = true;

            // Index 0 has to match case 0 in Start; renumbering the tabs means changing both
            // places.
            DataManager.Instance.data.ConfiguracionMenu = 0;
            DataManager.Instance.SaveData();
        }

        /// <summary>
        /// Same pattern for the controls tab, stored as index 1 to match case 1 in Start.
        /// </summary>
        public void Controles()
        {
            ControlesCB.image.color = Color.white;
            ControlesCT.color = Color.black;

            ConfiguracionCB.image.color = Color.black;
            ConfiguracionCT.color = Color.white;

            GamePlayCB.image.color = Color.black;
            GamePlayCT.color = Color.white;

            MenuControles.SetActive(true);
            MenuConfiguracion.SetActive(false);
            MenuGamePlay.SetActive(false);

            ConfiguracionCET.enabled = true;
            ControlesCET.enabled = false;
            GamePlayCET.enabled = true;

            DataManager.Instance.data.ConfiguracionMenu = 1;
            DataManager.Instance.SaveData();
        }
        /// <summary>
        /// Same pattern for the gameplay tab, stored as index 2 to match case 2 in Start.
        /// </summary>
        public void GamePlay()
        {
            GamePlayCB.image.color = Color.white;
            GamePlayCT.color = Color.black;

            ControlesCB.image.color = Color.black;
            ControlesCT.color = Color.white;

            ConfiguracionCB.image.color = Color.black;
            ConfiguracionCT.color = Color.white;

            MenuGamePlay.SetActive(true);
            MenuControles.SetActive(false);
            MenuConfiguracion.SetActive(false);

            ConfiguracionCET.enabled = true;
            ControlesCET.enabled = true;
            GamePlayCET.enabled = false;

            DataManager.Instance.data.ConfiguracionMenu = 2;
            DataManager.Instance.SaveData();
        }
    }
}
