/*
 * Once WaitTime seconds have passed, shows a letter loaded from the text file at pathText under
 * the data folder, running setup and load again each frame until one of its two buttons is chosen.
 * The first button also spawns the units listed in soliders through MouseCheck. An empty pathText
 * disables it.
 */
using UnityEngine;

public class SoliderLetter : MonoBehaviour
{

    public GameObject letter;
    public GameObject mouseCheck;
    public float WaitTime;
    public float timer;

    public bool Trigger;
    public string pathText;
    public int [] soliders;
    // Start is called before the first frame update
    void Start()
    {
        Trigger = false;
    }
    private void Update()
    {
        if (pathText == "")
            return;
        if (!Trigger)
        {
            timer += Time.deltaTime;
            if (timer > WaitTime)
            {
                
                Letter temp= letter.GetComponent<Letter>();
                temp.setup();
                temp.LoadTextFromFile(Application.dataPath+"/"+ pathText);
                if (temp.button1func)
                {
                    mouseCheck.GetComponent<MouseCheck>().makesolider(soliders);
                    Trigger = true;
                }
                else if (temp.button2func)
                {
                    Trigger = true;
                }
            }
        }
    }
}
