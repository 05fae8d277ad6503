/*
 * Runs the player's side of a battle: buying soldiers with accumulating money, selecting objects
 * by mouse, ordering soldiers at the selection to advance or retreat, and showing pause, win and
 * loss panels. Awake builds the buyable kinds from Data.txt, fills UI slots and prices, and reads
 * percentage boosts from boost.txt. Each frame, Update runs selection, orders, buying and income,
 * then handles Escape and the CheckWin and CheckLost flags. Soldiers are tracked per kind in
 * Soliders, indexed like SoliderKinds, priceList and the number keys from 1.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MouseCheck : MonoBehaviour
{
/// <summary>
    /// The "Can Check" Layers
    /// </summary>
    [SerializeField]  public int[] layers;
    /// <summary>
    /// The chose object
    /// </summary>
    public GameObject choseobject;
    public int Money ;
    public List<int> priceList;
    public Transform makePoint;
    public Text MoneyText;
    public int AddMoney;
    public float AddMoneyWaitTime;
    public float AddMoneyWaitTimeTimer;
    public LayerMask CanChecklayers;
    public LayerMask NoChecklayers;
    public GameObject Pause;
    public  GameObject Victory;
    public GameObject Lost;
    public AudioClip buyClip;
    public AudioClip GoClip;
    public string pressKey;
    
    public GameObject[] SoliderKinds;
    public GameObject[] SoliderAll;
    /// <summary>
    /// One list per unlocked kind, created in Awake; destroyed soldiers are pruned only when their
    /// kind is ordered.
    /// </summary>
    public List<List<GameObject>> Soliders = new List<List<GameObject>>();
    public Soldier soliderScript;
    public GameObject solider;
    public GameObject ImageCanvas;
    public GameObject PrideCanvas;
    public GameObject NumCanvas;
    public Image[] images;
    public Text CheckText;
    public Text Tips;
    public Text Condition;
    /// <summary>
    /// Percentages from boost.txt applied to each new soldier; 20 turns a base of 100 into 120.
    /// </summary>
    public int boostHpPercent;
    public int boostDamagePercent;
    public int boostSpeedPercent;
    public List<string> text;

    // 判断游戏是否处于暂停状态
    private bool isPaused ;
    public CheckWin win;
    public CheckLost lost;

    /// <summary>
    /// Gets the chose object.
    /// </summary>
    /// <value>The chose object.</value>
    public GameObject choseObject
    {
        
        get { return choseobject; }
        // Assigning also refreshes CheckText, so selection and deselection keep the label current.
        set{
            choseobject = value;
            if (choseobject != null) {
                CheckText.text = string.Format("Choose:{0}",choseObject.name);
            }
            else {
                CheckText.text = "Choose:Null";
            }
        }
    }

    private void Awake() {
        // Time scale may still be zero here, because Escape while paused loads Battles without
        // resuming.
        Time.timeScale = 1;
        win = FindObjectOfType<CheckWin>();
        lost = FindObjectOfType<CheckLost>();

       
        print(NoChecklayers);
        string Data = File.ReadAllText(Application.dataPath+ "/PlayerData/Data.txt");
        // Only the length of Data.txt matters: each character unlocks the next kind in SoliderAll
        // order, so "12" gives the first two; SoliderAll needs at least that many entries.
        SoliderKinds = new GameObject[Data.Length];
        for (int i = 0; i < Data.Length; i++) {
            SoliderKinds[i] = SoliderAll[i];
        }
        
        for (int i = 0;i < SoliderKinds.Length;i++) {
            // The i-th child of each canvas is the slot for kind i, so each canvas needs at least
            // as many children as there are kinds.
            Image image = ImageCanvas.transform.GetChild(i).GetComponent<Image>();
            Text pride = PrideCanvas.transform.GetChild(i).GetComponent<Text>();
            Text num = NumCanvas.transform.GetChild(i).GetComponent<Text>();
            Soliders.Add(new List<GameObject>());
            // Child 1 of each soldier prefab supplies both the slot icon and, through Guns, the
            // price.
            image.sprite =  SoliderKinds[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
            image.color = new Color(255,255,255,255);
            pride.color = new Color(pride.color.r,pride.color.g,pride.color.b,255);
            priceList.Add(SoliderKinds[i].transform.GetChild(1).GetComponent<Guns>().Price);
            pride.text = SoliderKinds[i].transform.GetChild(1).GetComponent<Guns>().Price.ToString() + '$';
            num.color = new Color(160,255,0,255);
           
        }

        foreach (var line in File.ReadLines(Application.dataPath+"/boost.txt")) {
            text.Add(line);
        }

        // The first three lines of boost.txt are read as label:value in the order Hp, damage,
        // speed, so "hp:20" gives 20; a missing line or a non-integer value throws here.
        boostHpPercent = int.Parse(text[0].Split(':')[1]);
        boostDamagePercent = int.Parse(text[1].Split(':')[1]);
        boostSpeedPercent = int.Parse(text[2].Split(':')[1]);

        Application.targetFrameRate = 60;
        MoneyText.text = string.Format("{0}$", Money);
    }

    void Update()
    {
        CheckMouse();
        checkTrench();
        addSolider();
        addMoney();
        
        // A first Escape shows the Pause panel and stops time; Escape while already paused loads
        // the Battles scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        { 
            if (isPaused) {
                SceneManager.LoadScene("Battles");
            }

            Pause.SetActive(true);
            PauseGame();
        }

        // Checked every frame, so while the flag stays set the panel is reshown and time stays
        // frozen; victory is checked before loss.
        if (win.Victory) {
            PauseGame();
            Victory.SetActive(true);
            
        }
        else if (lost.Lost) {
            PauseGame();
            Lost.SetActive(true);
            
        }
    }

    /// <summary>
    /// Driven by Time.deltaTime, so no income accrues while time scale is zero. With AddMoney 10
    /// every 2 s, a minute yields about 300.
    /// </summary>
    void addMoney() {
        AddMoneyWaitTimeTimer += Time.deltaTime;
        if (AddMoneyWaitTimeTimer > AddMoneyWaitTime)
        {
            Money += AddMoney;
            AddMoneyWaitTimeTimer = 0;
            MoneyText.text = string.Format("{0}$", Money);
        }
    }


    /// <summary>
    /// Checks the mouse.
    /// </summary>
    void CheckMouse()
    {
        var mouse = Mouse.current;
        if (mouse == null) return; // 没有鼠标输入设备时退出

        // A click first dismisses any open overlay; a click on the win or loss panel also returns
        // to Battles.
        if (mouse.leftButton.wasPressedThisFrame) {
            if (isPaused) {
                ResumeGame();
                Pause.SetActive(false);
            }
            if (Victory.active == true) {
                ResumeGame();
                Victory.SetActive(false);
                SceneManager.LoadScene("Battles");
            }else if (Lost.active == true) {
                ResumeGame();
                Lost.SetActive(false);
                SceneManager.LoadScene("Battles");
            }

            
            // 获取当前鼠标位置
            Vector2 mousePos = mouse.position.ReadValue();

            // 将鼠标位置转换为世界坐标
            Ray ray = Camera.main.ScreenPointToRay(mousePos);

            // 使用 Raycast 进行碰撞检测
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(ray.origin.x,ray.origin.y), Vector2.zero);
            if (hit.collider != null)
            {
                foreach (var layer in layers)
                {
                    
                    LayerMask mask = layer;
                    // The entry becomes a LayerMask holding the raw number, so this compares layer
                    // numbers, not mask bits.
                    if (hit.collider.gameObject.layer == mask)
                    {
                       
                        print(123);
                        choseObject = hit.collider.gameObject;
                        // Child 1 of a selectable object acts as its highlight; it is hidden again
                        // only when a click hits no collider.
                        choseObject.transform.GetChild(1).gameObject.SetActive(true);

                        Debug.Log(hit.collider.gameObject.name);
                    }
                }
            }else if (choseObject != null)
            {
                choseObject.transform.GetChild(1).gameObject.SetActive(false);

                choseObject = null;
            }
           
           
        }
    }

    void checkTrench() {
        if (choseObject != null) {
            // Orders apply only when the selected object is on layer 10.
            if (choseObject.layer == 10) {

                Tips.text = "Translate: Press the E key to charge forward, press the Q key to retreat, " +
                            "then press the number corresponding to the type of soldier.";

                if (Input.GetKeyDown(KeyCode.E)) {
                    pressKey = "E";
                    Condition.text = "forward";
                   
                    
                }else if (Input.GetKeyDown(KeyCode.Q)) {
                    pressKey = "Q";
                    Condition.text = "retreat";
                }

                // pressKey persists across frames and selections, so after one E or Q each number
                // press repeats that order until the other key is pressed.
                if (pressKey == "E") {
                    print(1);
                    // Number keys map to kind indexes: Alpha1 is kind 0, Alpha2 is kind 1, up to
                    // the unlocked count.
                    for (int i = (int)KeyCode.Alpha1; i < SoliderKinds.Length + (int)KeyCode.Alpha1; i++) {
                        if (Input.GetKeyDown((KeyCode) i)) {
                            
                            AudioSource.PlayClipAtPoint(GoClip, transform.position);
                            
                            for (int j = 0; j < Soliders[i - (int)KeyCode.Alpha1].Count; j++) {
                                solider = Soliders[i-(int)KeyCode.Alpha1][j];
                                if (solider == null) {
                                    Soliders[i-(int)KeyCode.Alpha1].Remove(solider);
                                }
                                else {
                                    soliderScript = solider.GetComponent<Soldier>();
                                    // Only soldiers with stop set and TouchTrenches equal to the
                                    // selected object get the order; walkSpeed is forced positive
                                    // so they advance.
                                    if (soliderScript.stop && soliderScript.TouchTrenches == choseObject) {
                                        soliderScript.stopCheckLine = true;
                                        soliderScript.Walk = true;
                                        soliderScript.Stop = false;
                                        if (soliderScript.walkSpeed < 0) {
                                            soliderScript.walkSpeed *= -1;
                                        }
                                    }
                                }


                            }
                        }
                    }
                }

                if (pressKey == "Q") {
                    print(2);
                    for (int i = (int)KeyCode.Alpha1; i < SoliderKinds.Length + (int)KeyCode.Alpha1; i++) {
                        if (Input.GetKeyDown((KeyCode) i)) {
                            for (int j = 0; j < Soliders[i - (int)KeyCode.Alpha1].Count; j++) {
                                solider = Soliders[i-(int)KeyCode.Alpha1][j];
                                if (solider == null) {
                                    Soliders[i-(int)KeyCode.Alpha1].Remove(solider);
                                }
                                else {
                                    soliderScript = solider.GetComponent<Soldier>();
                                    if (soliderScript.stop && soliderScript.TouchTrenches == choseObject) {
                                        soliderScript.stopCheckLine = true;
                                        soliderScript.Walk = true;
                                        soliderScript.Stop = false;
                                        // Retreat is the same order with walkSpeed forced
                                        // negative.
                                        if (soliderScript.walkSpeed > 0) {
                                            soliderScript.walkSpeed *= -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
               
            }
        }
        
    }

    void addSolider() {
        // Buying works only with nothing selected, so in one frame a number key either buys or
        // gives an order, never both.
        if (choseObject == null) {
            Tips.text = "Press the numbers corresponding to the soldier types to spend money and produce troops.";
            for (int i = (int)KeyCode.Alpha1;i < SoliderKinds.Length + (int)KeyCode.Alpha1;i++) {
                print(i);
                // Money must cover the full price, so 100 money buys a 100-price kind and leaves
                // 0.
                if (Input.GetKeyDown((KeyCode)i) && Money - priceList[i-(int)KeyCode.Alpha1]>= 0) {
                    Debug.Log(13);
                    var newSolider = Instantiate(
                        SoliderKinds[i-(int)KeyCode.Alpha1],
                        new Vector3(makePoint.position.x,
                            Random.Range(5f, -5f),
                            0),
                        Quaternion.identity);
                    soliderScript = newSolider.GetComponent<Soldier>();
                    // Hp grows by the boost share of the unboosted MaxHp before MaxHp itself is
                    // raised. Example: MaxHp 100, Hp 100 and 20% give Hp 120 and MaxHp 120.
                    soliderScript.Hp += soliderScript.MaxHp * boostHpPercent * 0.01f;
                    soliderScript.MaxHp += soliderScript.MaxHp * boostHpPercent * 0.01f;
                    soliderScript.damage +=soliderScript .damage * boostDamagePercent * 0.01f;
                    soliderScript.walkSpeed += soliderScript.walkSpeed * boostSpeedPercent * 0.01f;
                    Soliders[i-(int)KeyCode.Alpha1].Add(newSolider);
                    Money -= priceList[i-(int)KeyCode.Alpha1];
                    MoneyText.text = string.Format("{0}$", Money);
                    Condition.text = newSolider.name;
                    AudioSource.PlayClipAtPoint(buyClip, transform.position);
                }
            }
            
           
            
        }
        
    }

    /// <summary>
    /// Spawns the given SoliderAll indexes for free with the same boosts. Each index must be below
    /// the unlocked count, because it also indexes Soliders.
    /// </summary>
    public void makesolider(params int[] soliders) {
        foreach (var i in soliders) {
            var newSolider = Instantiate(
                SoliderAll[i],
                new Vector3(makePoint.position.x,
                    Random.Range(5f, -5f),
                    0),
                Quaternion.identity);
            soliderScript = newSolider.GetComponent<Soldier>();
            soliderScript.Hp += soliderScript.MaxHp * boostHpPercent * 0.01f;
            soliderScript.MaxHp += soliderScript.MaxHp * boostHpPercent * 0.01f;
            soliderScript.damage +=soliderScript .damage * boostDamagePercent * 0.01f;
            soliderScript.walkSpeed += soliderScript.walkSpeed * boostSpeedPercent * 0.01f;
            Soliders[i].Add(newSolider);
           
           
            
        }
    }
    
    /// <summary>
    /// Zero time scale stops everything driven by deltaTime, including income and projectile
    /// motion; isPaused lets the next click or Escape act on the pause.
    /// </summary>
    public void PauseGame()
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
