/*
 * Loads the next scene in build order in the background, updating a slider and a percentage label
 * every frame until the load completes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
{
    [SerializeField] private Slider slider;
    [SerializeField] private TextMeshProUGUI Porsentage;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CargaAsync(SceneManager.GetActiveScene().buildIndex + 1));
    }
    IEnumerator CargaAsync(int NumeroDeEscena)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(NumeroDeEscena);

        while (!operation.isDone) 
        {
            // Async loading reports at most 0.9 until activation, so dividing by 0.9 maps it onto
            // 0 to 1; e.g. 0.45 shows 50%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            Porsentage.text = ((int)(progress * 100)).ToString() + "%";
            slider.value = progress;
            yield return null;
        }
    }
}
