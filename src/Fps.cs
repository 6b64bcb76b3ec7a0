/*
 * Draws a smoothed frame-time and frame-rate label in the top-left corner, toggled with Return,
 * and applies the loaded frame-rate cap every frame. The object survives scene loads, and a static
 * counter keeps only the first copy alive.
 */
using Menus;
using UnityEngine;

public class Fps : MonoBehaviour
{
    float deltaTime = 0;
    [SerializeField] private bool verfps;
    [SerializeField] private int Size;
    [SerializeField] private Color color;
    [SerializeField] private Font fuenteDeText;

    private static int Singelton;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // A second copy sees 2, steps the counter back to 1 and destroys itself, so exactly one
        // survives.
        Singelton++;
        if (Singelton == 2)
        {
            Singelton--;
            Destroy(this.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        Application.targetFrameRate = DataManager.Instance.LoadData().Fps;
        // Moving average: each frame moves 10% toward the new delta, e.g. from 0.016 toward 0.026
        // gives 0.017. Unscaled time keeps it counting while timeScale is 0.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        if (Input.GetKeyDown(KeyCode.Return))
        {
            cambiarbool();
        }
    }

    private void OnGUI()
    {
        if (verfps == true)
        {
            int w = Screen.width, h = Screen.height;
            GUIStyle style = new GUIStyle();
            Rect rect = new Rect(0, 0, w, h * 3 / 100);

            style.alignment = TextAnchor.UpperLeft;
            // Integer division: at height 1080 and Size 30, 3240 / 30 gives 108. Size must not be
            // 0.
            style.fontSize = h * 3 / Size;
            style.font = fuenteDeText;
            style.fontStyle = FontStyle.Bold;
            style.normal.textColor = color;
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
    public void cambiarbool()
    {
        if (verfps == false)
        {
            verfps = true;
        }
        else
        {
            verfps = false;
        }
    }
}
