/*
 * Keeps one shared instance that opens an unlock or jump panel and acts on string codes. Awake
 * binds whichever panel the current scene holds, and the other methods then act on that panel.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Admanager : MonoBehaviour
{
    public static Admanager Instance = null;
    public GameObject UnlockPanel;
    public GameObject JumpPanel;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // If the main menu object is missing, this lookup throws and the in-game jump panel is
        // bound instead, so each scene sets only one panel field.
        try
        {
            UnlockPanel = GameObject.Find("MainMenu").transform.Find("UnlockPanel").gameObject;
        }
        catch (Exception)
        {
            JumpPanel = GameObject.Find("InGameUI").transform.Find("JumpPanel").gameObject;
        }
    }
    void Update()
    {

    }
    public void ShowUnlockPanel(string str)
    {
        if(UnlockPanel.activeInHierarchy==false && str=="1")
        {
            UnlockPanel.SetActive(true);
        }
    }
    public void ShowJumpPanel(string str)
    {
        if (JumpPanel.activeInHierarchy == false && str == "1")
        {
            JumpPanel.SetActive(true);
        }
    }
    /// <summary>
    /// "1" marks Level0 through Level99 as unlocked, "2" loads the next build index and "3" hides
    /// the jump panel. Other strings do nothing.
    /// </summary>
    public void UnlockLevel(string str)
    {
        if(str=="1")
        {
            for (int i = 0; i < 100; i++)
            {
                PlayerPrefs.SetInt("Level"+i, 1);
            }

        }
        if(str=="2")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (str == "3")
        {
            JumpPanel.SetActive(false);
        }
    }
}
