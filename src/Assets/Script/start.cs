/*
 * Title screen actions: resets time to normal speed on load, loads the scene at build index 1, and
 * swaps the two main buttons for a tips panel with a back button and back again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class start : MonoBehaviour
{
    void Awake () {
        Time.timeScale = 1.0f;
    }
    public void load_Scene()
    {
        
        SceneManager.LoadScene(1);
    }

    public GameObject Tips;
    
    public GameObject button1;
    public GameObject button2;
    public GameObject buttonback;
    public void setTips()
    {
        Tips.SetActive(true);
        buttonback.SetActive(true);
        button1.SetActive(false);
        button2.SetActive(false);
    }
    public void Back()
    {
        Tips.SetActive(false);
        buttonback.SetActive(false);
        button1.SetActive(true);
        button2.SetActive(true);
    }
}
