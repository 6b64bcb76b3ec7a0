/*
 * Gameplay options panel that lets the player toggle loose stones and pick their difficulty. The
 * difficulty dropdown is unlocked only once the saved high score reaches 1000. VerificarPiedras
 * reloads GameData every frame to keep the lock current. A hint object follows the mouse while the
 * pointer handler has set ShowTextPiedrasM. Each setter writes straight into
 * DataManager.Instance.data and saves immediately, so choices persist without a separate apply
 * step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Menus {
    public class MenuConfiguracionGamePlay : MonoBehaviour
    {
        [SerializeField] private Toggle PiedrasT = null;
        [SerializeField] private GameObject PiedrasTMG = null;
        [SerializeField] private TMPro.TextMeshProUGUI PiedrasTe = null;
        [Space,SerializeField] private TMPro.TMP_Dropdown PiedrasDificultad = null;
        [SerializeField] private float AlphaDisabled;
        [Space,SerializeField] private List<Image> ImagenesT = new List<Image>();
        private bool ShowTextPiedrasM = false;
        void Start() {
            VerificarPiedras();
            // Copies the saved difficulty into the dropdown. Only 0 to 3 are handled; any other
            // stored value leaves the dropdown at its scene default.
            switch (DataManager.Instance.LoadData().PiedrasDificultad) {
                default:
                    break;
                case 0:
                    PiedrasDificultad.value = 0;
                    break;
                case 1:
                    PiedrasDificultad.value = 1;
                    break;  
                case 2:
                    PiedrasDificultad.value = 2;
                    break;
                case 3:
                    PiedrasDificultad.value = 3;
                    break;
            }
        }
        
        // Update is called once per frame
        void Update() {
            VerificarPiedras();
            // The hint is only handled while the dropdown is locked, below 1000.
            if (SaveLoadSystemData.LoadData<GameData>("GameData").HightScore < 1000) {
                if (ShowTextPiedrasM) {
                    // Moves the hint to the cursor's screen position on every frame while it is
                    // shown.
                    PiedrasTMG.transform.position = Input.mousePosition;
                    PiedrasTMG.SetActive(true);
                } else {
                    PiedrasTMG.SetActive(false);
                }
            }
        }
        
        //Propiedades de Piedras Sueltas
        public void Piedras(bool result) {
            DataManager.Instance.data.Piedras = result;
            DataManager.Instance.SaveData();
        }
        public void PiedrasD(int Dificultad) {
            DataManager.Instance.data.PiedrasDificultad = Dificultad;
            DataManager.Instance.SaveData();
        }
        public void PiedrasTextMouseVisible() {
            ShowTextPiedrasM = true;
        }
        public void PiedrasTextMouseInvisible() {
            ShowTextPiedrasM = false;
        }

        //Verificar HighScore Maximo
        private void VerificarPiedras() {
            if (SaveLoadSystemData.LoadData<GameData>("GameData") == null) {
                SaveLoadSystemData.SaveData(new GameData(), "GameData");
            }

            // A score of exactly 1000 already counts as unlocked, since the test is >= 1000.
            if (SaveLoadSystemData.LoadData<GameData>("GameData").HightScore >= 1000) {
                PiedrasDificultad.interactable = true;
            } else {
                PiedrasDificultad.interactable = false;
            }
        }

        //Funciones Para Colores
        private Color DisabledColor(Color TextColor) {
            // Keeps the colour's RGB and replaces only alpha with AlphaDisabled. For example, (1,
            // 0.5, 0, 1) with AlphaDisabled 0.4 gives (1, 0.5, 0, 0.4).
            return new Color(TextColor.r, TextColor.g, TextColor.b, AlphaDisabled);
        }
        private Color EnabledColor(Color TextColor) {
            return new Color(TextColor.r, TextColor.g, TextColor.b, 1);
        }
    }
}
