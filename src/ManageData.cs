/*
 * Holds the current score and the saved best for a run and shows both on labels. Start loads the
 * best from the GameData file, or creates and saves an empty one; AddScore, called by Player and
 * Serpiente, raises the score and saves once it passes the stored best.
 */
using TMPro;
using UnityEngine;

public class ManageData : MonoBehaviour
{
    private static ManageData instance;
    public static ManageData Instance
    {
        get => instance;
    }
   
    [SerializeField] private TextMeshProUGUI ScoreG;
    [SerializeField] private TextMeshProUGUI HightScoreG;
    public GameData data;
    [HideInInspector]
    public int ScoreI = 0;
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
        // Local copy shadows the field until assigned below.
        GameData data = LoadData();
        if (data != null)
        {
            this.data = data;
            ScoreG.text = ScoreI.ToString();
            HightScoreG.text = this.data.HightScore.ToString();
        }
        else
        {
            // With no saved file, the labels keep their scene text until the first AddScore.
            this.data = new GameData();
            SaveData();
        }
    }
    public void AddScore()
    {
        ScoreI++;
        // Writes only on a new best, so a run that never beats it saves nothing; e.g. best 5,
        // score 6 saves 6.
        if (ScoreI > data.HightScore)
        {
            data.HightScore = ScoreI;
            SaveData();
        }
        ScoreG.text = ScoreI.ToString();
        HightScoreG.text = data.HightScore.ToString();
    }

    private void SaveData()
    {
        SaveLoadSystemData.SaveData(data, "GameData");
    }
    public GameData LoadData()
    {
        return SaveLoadSystemData.LoadData<GameData>("GameData");
    }
}
