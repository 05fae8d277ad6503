/*
 * Shows a message panel loaded from a text file and freezes game time until one of two buttons is
 * clicked. setup activates the parent panel and wires both buttons. LoadTextFromFile joins lines
 * into uiText up to a line starting with "End". After the first '-' on that line come two country
 * names, whose indexes in countryName pick the flag textures. Each button handler sets its flag,
 * restores the time scale and hides the panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Letter : MonoBehaviour
{
    public Image uiImage; 
    public Text uiText; 
    public Button button1; 
    public Button button2; 
    public bool button1func = false;
    public bool button2func = false;
    public bool isPaused;
    public Texture2D[] flags;
    public Image flag1;
    public Image flag2;
    public string[] countryName;
    


    void Start()
    {
        
       
    }


    public void setup() {
        transform.parent.gameObject.SetActive(true);
        // Each call adds another listener, so calling setup twice makes one click run the handler
        // twice.
        button1.onClick.AddListener(OnButton1Click);
        button2.onClick.AddListener(OnButton2Click);
       
        
        
        
    }


    public void LoadTextFromFile(string filePath)
    {
        if (File.Exists(filePath))
        {
            string allText = "";
            foreach (string line in File.ReadLines(filePath))
            {
                Debug.Log(  String.Join("",line.Take<char>(3).ToList()));
                if (String.Join("",line.Take<char>(3).ToList()) == "End")
                {
                    // Example: "End-France Germany" gives country[1] "France Germany", so the
                    // flags are "France" and "Germany"; flags must be in the same order as
                    // countryName.
                    string[] country = line.Split('-');
                    
                    Texture2D flag1Tex = flags[Array.IndexOf(countryName,country[1].Split(' ')[0])];
                    flag1.sprite = Sprite.Create(flag1Tex, new Rect(0, 0, flag1Tex.width, flag1Tex.height), Vector2.one * 0.5f);
                    Texture2D flag2Tex = flags[Array.IndexOf(countryName,country[1].Split(' ')[1])];
                    flag2.sprite = Sprite.Create(flag2Tex, new Rect(0, 0, flag2Tex.width, flag2Tex.height), Vector2.one * 0.5f);
                    
                    break;
                }
                // Lines are joined with no separator between them.
                allText += line;
               
            }
            uiText.text = allText;
           
           
        }
        else
        {
            Debug.LogError("File not found: " + filePath);
        }
        // Runs even when the file is missing, so the game still pauses.
        PauseGame();
        

    }

    public void OnButton1Click()
    {
        Debug.Log("Button 1 Clicked");
        button1func = true;
        ResumeGame();
        transform.parent.gameObject.SetActive(false);
        
        
    }


    public void OnButton2Click()
    {
        Debug.Log("Button 2 Clicked");
        button2func = true;
        ResumeGame();
        transform.parent.gameObject.SetActive(false);
        
        
    }

    public  void PauseGame()
    {
        isPaused = true;
        Time.timeScale = 0f; // 冻结游戏时间
    }

    public void ResumeGame()
    {
        isPaused = false;
        Time.timeScale = 1f; // 恢复游戏时间
    }
}
