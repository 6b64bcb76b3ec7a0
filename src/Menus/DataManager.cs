/*
 * Keeps one shared ConfigData for the menus. The first instance to wake becomes the static
 * Instance and loads the saved "ConfigData" entry through SaveLoadSystemData. When nothing is
 * stored, it fills a fresh object with defaults and saves it at once. Other scripts change data
 * and then call SaveData to persist it.
 */
using UnityEngine;

namespace Menus {
    public class DataManager : MonoBehaviour
    {
        public ConfigData data;
        private static DataManager instance;
        public static DataManager Instance {
            get { return instance; }
        }
        void Awake() {
            if (instance == null) {
                instance = this;
            } else {
                Destroy(gameObject);
            }
            ConfigData resultado = LoadData();
            if (resultado != null) {
                data = resultado;
            } else {
                data = new ConfigData();

                SetValusDefault();

                SaveData();
            }
        }
        
        //Funciones De Guardado
        public ConfigData LoadData() {
            return SaveLoadSystemData.LoadData<ConfigData>("ConfigData");
        }
        public void SaveData() {
            SaveLoadSystemData.SaveData<ConfigData>(data, "ConfigData");
        }
        private void SetValusDefault() {
            data.FullScreen = true;
            data.VSync = false;
            data.Piedras = true;
            data.Enemigos = true;
            // Picks the last entry of Screen.resolutions, so with three available modes this
            // stores index 2; an empty list would give -1.
            data.Resolucion = Screen.resolutions.Length - 1;
            data.PiedrasDificultad = 1;
            data.Fps = 60;
            data.ConfiguracionMenu = 0;
            data.UserName = "";
        }
    }
}
