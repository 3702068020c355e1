/*
 * Holds per-scene game state behind a static field: counters, flags and the shader that obstacles
 * switch to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager _gameManager;
    public int ObstaclesDestroyed;
    Text LevelText;
    public bool GameStarted;
    public int CurrentObstaclestoDestroy;
    public bool CanFire=false,LevelComplere;
    public Shader TochangeShader;
    public GameObject RedYelloBox;
    public int CurrentStep;
    void Awake()
    {  
        // Each new instance overwrites the static reference, so the most recently awakened manager
        // is the one used.
        _gameManager = this;
        LevelText = GameObject.Find("Boss").GetComponent<Text>();
        LevelText.text = "宝箱\n"+"关卡";

    }

    // Update is called once per frame
    void Update()
    {
        // A negative counter is reset to zero on the next frame.
        if(CurrentObstaclestoDestroy<=0)
        {
            CurrentObstaclestoDestroy = 0;
        }
    }
}
