/*
 * Drives the level-select screen. On load it reads each faction's unlocked level count from a text
 * file and shows only the level buttons up to that count, plus the final button once both counts
 * pass 5. Clicked buttons load a scene named from the last character of their own name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.IO;

public class SetScene : MonoBehaviour
{
    public GameObject UK;
    public GameObject Russian;
    public GameObject Final;



    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Start");
        }
    }
    private void Awake()
    {
        // timeScale is global and survives scene loads, so it is reset to normal speed here.
        Time.timeScale = 1;
        string AllcountUK = File.ReadAllText(Application.dataPath + "/PlayerData/levelDataUK.txt");
        string AllcountRussian = File.ReadAllText(Application.dataPath + "/PlayerData/levelDataRussian.txt");
        for (int i = 0; i < UK.transform.childCount; i++)
        {
            Debug.Log(UK.transform.GetChild(i).name[UK.transform.GetChild(i).name.Length - 1]);
            Debug.Log(int.Parse(AllcountUK));
            Debug.Log(UK.transform.GetChild(i).gameObject);
            // Only the last character of each child's name is parsed, so names must end in a
            // single digit; a child ending in 3 is shown when the file holds 3 or more.
            if (int.Parse(UK.transform.GetChild(i).name[UK.transform.GetChild(i).name.Length - 1].ToString()) <=
                int.Parse(AllcountUK))
            {
                UK.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < Russian.transform.childCount; i++)
        {
            if (int.Parse(Russian.transform.GetChild(i).name[Russian.transform.GetChild(i).name.Length - 1].ToString()) <=
                int.Parse(AllcountRussian))
            {
                Russian.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        if (int.Parse(AllcountUK) > 5 && int.Parse(AllcountRussian) > 5)
        {
            Final.SetActive(true);
        }
    }


    public void Load_Scene_Russian()
    {
        string temp = EventSystem.current.currentSelectedGameObject.name;
        SceneManager.LoadScene($"Russian - Level{temp[temp.Length-1]}");
    }
    public void Load_Scene_UK()
    {
        string temp = EventSystem.current.currentSelectedGameObject.name;
        SceneManager.LoadScene($"UK - Level{temp[temp.Length-1]}");
    }
}
