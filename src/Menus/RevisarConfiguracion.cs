/*
 * At scene start, applies the saved full-screen and VSync settings. It then hands the available
 * resolutions and the saved resolution index to MenuConfiguracionConfiguracion. Each check reads
 * the stored file again through LoadData instead of using the in-memory data.
 */
using UnityEngine;
namespace Menus {
    public class RevisarConfiguracion : MonoBehaviour {
        [SerializeField] private MenuConfiguracionConfiguracion menuConfiguracionConfiguracion = null;
        // Start is called before the first frame update
        void Start() {
            RevisarPantallaCompleta();
            RevisarVSync();
            menuConfiguracionConfiguracion.Resoluciones = Screen.resolutions;
            menuConfiguracionConfiguracion.CambiarResolucion(DataManager.Instance.LoadData().Resolucion);
        }
        private void RevisarPantallaCompleta() {
            if (DataManager.Instance.LoadData().FullScreen == false) {
                Screen.fullScreen = false;
            } else if (DataManager.Instance.LoadData().FullScreen == true) {
                Screen.fullScreen = true;
            }
        }
        private void RevisarVSync() {
            if (DataManager.Instance.LoadData().VSync == false) {
                // A vSyncCount of 0 turns VSync off; 1 waits for every vertical blank.
                QualitySettings.vSyncCount = 0;
            } else if (DataManager.Instance.LoadData().VSync == true) {
                QualitySettings.vSyncCount = 1;
            }
        }
    }
}
