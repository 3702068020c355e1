/*
 * Runs the main menu and level select screens and keeps unlock flags in PlayerPrefs under the keys
 * Level0, Level1 and so on. Start unlocks the first six levels and numbers the buttons. Update
 * then enables each button whose flag is 1, and LevelPlay loads the scene named after the clicked
 * button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public RectTransform Menu, LevelSelection;
    public GameObject LevelParent;

    private void Start()
    {
        Menu.gameObject.SetActive(true);
        LevelSelection.gameObject.SetActive(false);
        // Keys are zero-based: button 0 reads Level0 but shows the label 1.
        PlayerPrefs.SetInt("Level0", 1);
        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Level3", 1);
        PlayerPrefs.SetInt("Level4", 1);
        PlayerPrefs.SetInt("Level5", 1);
        for (int i = 0; i < LevelParent.transform.childCount; i++)
        {
            LevelParent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = string.Empty + (i + 1);
        }
    }

    void Update()
    {
        for(int i=0;i< LevelParent.transform.childCount; i++)
        {
            // This only unlocks buttons. A button that is already enabled is not locked again
            // here.
            if(PlayerPrefs.GetInt("Level"+i)==1)
            {
                LevelParent.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelParent.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
    }

    public void PlayButton()
    {
        LevelSelection.gameObject.SetActive(true);
        Menu.gameObject.SetActive(false);
    }
    public void BackButton()
    {
        LevelSelection.gameObject.SetActive(false);
        Menu.gameObject.SetActive(true);
    }
    public void LevelPlay()
    {
        // The clicked button's object name must match the name of a scene in the build.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }
    /// <summary>
    /// Sets every button's flag to 1, renames the buttons Level1, Level2 and so on, and refreshes
    /// their labels and locks. Because each flag was just set, the else branch is not reached.
    /// </summary>
    public void Privacy()
    {
        PlayerPrefs.SetInt("Level0", 1);
        for (int i = 0; i < LevelParent.transform.childCount; i++)
        {
            PlayerPrefs.SetInt("Level" + i, 1);
            LevelParent.transform.GetChild(i).name = "Level" + (i + 1);
            LevelParent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = string.Empty + (i + 1);
            if(PlayerPrefs.GetInt("Level"+i)>0)
            {
                LevelParent.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelParent.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
            else
            {
                LevelParent.transform.GetChild(i).GetComponent<Button>().interactable = false;
                LevelParent.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
        }
    }
}
