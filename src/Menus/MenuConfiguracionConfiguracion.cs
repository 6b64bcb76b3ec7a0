/*
 * Drives the display settings panel: full screen, screen resolution, a frame-rate slider and
 * vertical sync. Start restores each setting from DataManager.LoadData in a fixed order: full
 * screen first, then the resolution dropdown, the slider and VSync. The public handlers take the
 * values a Toggle, Dropdown or Slider supplies; each writes its value into
 * DataManager.Instance.data, calls SaveData and applies the change to Screen or QualitySettings.
 * Turning VSync on dims the frame-rate label, value text and images to a reduced alpha and locks
 * the slider, and turning it off restores full opacity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Menus
{
    public class MenuConfiguracionConfiguracion : MonoBehaviour
    {
        [Header("Toggles")]
        [SerializeField]
        Toggle PantallaCompletaT;
        [SerializeField]
        Toggle VSyncT;

        [Header("TextMeshPro")]
        [SerializeField]
        TextMeshProUGUI ValueST;
        [SerializeField]
        TextMeshProUGUI FpsT;

        [Header("Dropdown")]
        [SerializeField]
        TMP_Dropdown resolucionD;

        [Header("Slider")]
        [SerializeField]
        Slider FrameRateS;
        [SerializeField]
        EventTrigger FrameRateSET;

        [Header("Images")]
        [SerializeField]
        Image[] FpsSI;

        [Header("Otros")]
        [SerializeField]
        float AlphaDisabled;

        /// <summary>
        /// Filled from Screen.resolutions by RevisarResoluciones; dropdown option indices match
        /// this array one to one, which lets CambiarResolucion index it directly.
        /// </summary>
        [HideInInspector]
        public Resolution[] Resoluciones;


        private void Start()
        {
            RevisarPantallaCompleta();

            RevisarResoluciones();

            RevisarFrameRate();

            RevisarVSync();
        }

        private void RevisarPantallaCompleta()
        {
            // The else-if tests the opposite of the first condition, so exactly one branch copies
            // the saved flag into the toggle and into Screen.fullScreen.
            if (!DataManager.Instance.LoadData().FullScreen)
            {
                PantallaCompletaT.isOn = false;
                Screen.fullScreen = false;
            }

            else if (DataManager.Instance.LoadData().FullScreen)
            {
                PantallaCompletaT.isOn = true;
                Screen.fullScreen = true;
            }
        }
        /// <summary>
        /// Applies the toggle state to Screen.fullScreen and saves it; the two ifs together cover
        /// true and false.
        /// </summary>
        public void PantallaCompleta(bool active)
        {
            Screen.fullScreen = active;
            if (!active) 
            {
                DataManager.Instance.data.FullScreen = false;
                DataManager.Instance.SaveData();
            }
            if (active) 
            {
                DataManager.Instance.data.FullScreen = true;
                DataManager.Instance.SaveData();
            }

        }

        private void RevisarResoluciones()
        {
            Resoluciones = Screen.resolutions;
            resolucionD.ClearOptions();

            List<string> Opciones = new List<string>();

            int ResolutionActual = 0;

            // Each entry becomes a "width x height" label, so 1920 and 1080 give "1920 x 1080".
            // The match runs only in full screen, leaving index 0 in windowed mode, and when
            // several entries share the current size (for example at different refresh rates) the
            // last one wins.
            for (int i = 0; i < Resoluciones.Length; i++)
            {
                Opciones.Add(Resoluciones[i].width.ToString() + " x " + Resoluciones[i].height.ToString());

                if (Screen.fullScreen)
                {
                    if (Resoluciones[i].width == Screen.currentResolution.width)
                    {
                        if (Resoluciones[i].height == Screen.currentResolution.height)
                        {
                            ResolutionActual = i;
                        }
                    }
                }
            }

            resolucionD.AddOptions(Opciones);
            //SetDefault
            resolucionD.value = ResolutionActual;
            resolucionD.RefreshShownValue();

            // The saved index then replaces the detected one, so the dropdown ends up on the saved
            // value; TMP_Dropdown clamps a value outside its option range.
            resolucionD.value = DataManager.Instance.LoadData().Resolucion;
        }
        /// <summary>
        /// The index must be valid for Resoluciones, which holds entries only after
        /// RevisarResoluciones has run; the chosen size is applied with the current full-screen
        /// state kept.
        /// </summary>
        public void CambiarResolucion(int Resolucion)
        {
            DataManager.Instance.data.Resolucion = Resolucion;
            DataManager.Instance.SaveData();
            Resolution AuxResolucion = Resoluciones[Resolucion];

            Screen.SetResolution(AuxResolucion.width, AuxResolucion.height, Screen.fullScreen);
        }

        private void RevisarFrameRate()
        {
            // Within this class the value label is written only by CambiarFrameRate, not here.
            FrameRateS.value = DataManager.Instance.LoadData().Fps;
        }
        public void CambiarFrameRate()
        {
            // Casting truncates the slider value, so 59.7 would become 59.
            DataManager.Instance.data.Fps = (int)FrameRateS.value;
            DataManager.Instance.SaveData();

            // A value of 0 is shown as "ILIMITADOS"; any other value is shown as its number, so 60
            // shows "60".
            switch (DataManager.Instance.data.Fps)
            {
                default:
                    ValueST.text = DataManager.Instance.data.Fps.ToString();
                    break;

                case 0:
                    ValueST.text = "ILIMITADOS";
                    break;
            }
        }

        private void RevisarVSync()
        {
            // vSyncCount is also set inside VSync, which additionally saves the flag and updates
            // the frame-rate visuals.
            if (!DataManager.Instance.LoadData().VSync)
            {
                QualitySettings.vSyncCount = 0;
                VSync(false);

                VSyncT.isOn = false;
                FrameRateSET.enabled = true;
            }
            else if (DataManager.Instance.LoadData().VSync)
            {
                QualitySettings.vSyncCount = 1;
                VSync(true);

                VSyncT.isOn = true;
                FrameRateSET.enabled = false;
            }
        }
        /// <summary>
        /// True sets vSyncCount to 1 (one vertical blank per frame), dims the frame-rate visuals
        /// and locks the slider and its trigger; false undoes each of these with vSyncCount 0 and
        /// alpha 1.
        /// </summary>
        public void VSync(bool Result)
        {
            if (Result)
            {
                DataManager.Instance.data.VSync = true;
                DataManager.Instance.SaveData();

                QualitySettings.vSyncCount = 1;

                FpsT.color = DisabledColor(FpsT.color);
                ValueST.color = DisabledColor(ValueST.color);
                for (int i = 0; i < FpsSI.Length; i++)
                {
                    FpsSI[i].color = DisabledColor(FpsSI[i].color);
                }
                FrameRateS.interactable = false;

                FrameRateSET.enabled = false;
            }
            if (!Result)
            {
                DataManager.Instance.data.VSync = false;
                DataManager.Instance.SaveData();

                QualitySettings.vSyncCount = 0;

                FpsT.color = EnabledColor(FpsT.color);
                ValueST.color = EnabledColor(ValueST.color);
                for (int i = 0; i < FpsSI.Length; i++)
                {
                    FpsSI[i].color = EnabledColor(FpsSI[i].color);
                }
                FrameRateS.interactable = true;

                FrameRateSET.enabled = true;
            }
        }
        /// <summary>
        /// Replaces alpha rather than scaling it, so white with AlphaDisabled 0.4 becomes (1, 1, 1,
        /// 0.4) however many times it is applied.
        /// </summary>
        Color DisabledColor(Color TextColor)
        {
            return new Color(TextColor.r,TextColor.g,TextColor.b, AlphaDisabled);
        }
        /// <summary>
        /// Sets alpha back to 1 and keeps RGB, so toggling VSync repeatedly never changes the
        /// colours themselves.
        /// </summary>
        Color EnabledColor(Color TextColor)
        {
            return new Color(TextColor.r, TextColor.g, TextColor.b, 1f);
        }
    }
}
