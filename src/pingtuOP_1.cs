/*
 * Runs a tile-swap puzzle over up to sixteen button slots under the child "btn". Each slot N keeps
 * its current value in the field numbN and shows the child named after that value. Start must run
 * first: it parses StartStr into the numb fields and ansStr into ansArray, wires every slot found
 * to Click, and draws them all. Click uses seleOBJ as shared selection state. A first click
 * selects a slot, and a second click swaps the two values, redraws both and calls check. When
 * every slot matches its answer and GetCanOp() returns true, check calls onOpen and sets isOver,
 * which ignores all later clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class pingtuOP_1 : baseGuizi {
	private Transform click_btn;
    /// <summary>
    /// Set only by check, after onOpen; once true, Click returns at once, so the puzzle cannot be
    /// changed after it opens.
    /// </summary>
    private bool isOver = false;

    /// <summary>
    /// Slot transforms "btn/1" to "btn/16". Any that Find does not locate stay null and get no
    /// click handler.
    /// </summary>
    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform btn9;
    private Transform btn10;
    private Transform btn11;
    private Transform btn12;
    private Transform btn13;
    private Transform btn14;
    private Transform btn15;
    private Transform btn16;


    

    /// <summary>
    /// The slot picked by the first of two clicks, or null when nothing is picked. Click sets and
    /// clears it, and the outline on its children marks it.
    /// </summary>
    public GameObject seleOBJ;
    /// <summary>
    /// numb1 to numb16 hold the value each slot currently shows. They must stay public and keep
    /// their names, because Start fills them through GetField("numb" + n), which finds public
    /// fields only.
    /// </summary>
    [HideInInspector]
    public int numb1;
    [HideInInspector]
    public int numb2;
    [HideInInspector]
    public int numb3;
    [HideInInspector]
    public int numb4;
    [HideInInspector]
    public int numb5;
    [HideInInspector]
    public int numb6;
    [HideInInspector]
    public int numb7;
    [HideInInspector]
    public int numb8;
    [HideInInspector]
    public int numb9;
    [HideInInspector]
    public int numb10;
    [HideInInspector]
    public int numb11;
    [HideInInspector]
    public int numb12;
    [HideInInspector]
    public int numb13;
    [HideInInspector]
    public int numb14;
    [HideInInspector]
    public int numb15;
    [HideInInspector]
    public int numb16;
    /// <summary>
    /// Comma-separated integers, where entry i becomes numb(i+1). It may hold at most sixteen
    /// entries, since a seventeenth would look up a field numb17 that does not exist. Every entry
    /// must parse with int.Parse.
    /// </summary>
    public string StartStr;
    /// <summary>
    /// Comma-separated target values per slot. A 0 entry, or a missing one, accepts any value in
    /// that slot. For example "3,0,1" becomes 3, 0, 1 followed by thirteen zeros.
    /// </summary>
    public string ansStr;
    public ArrayList StartArray = new ArrayList();
    /// <summary>
    /// Holds boxed ints, which is why check casts each entry back with (int).
    /// </summary>
    public ArrayList ansArray = new ArrayList();
    /// <summary>
    /// When true, Click only swaps neighbouring cells of a three-wide grid; otherwise any two slots
    /// can swap.
    /// </summary>
    public bool 是否是九宫格;
    static Dictionary<string, int> ax;
    static Dictionary<string, int> ay;
    /// <summary>
    /// ansArray always gets exactly this many entries, so check's fixed indexes 0 to 15 are always
    /// in range.
    /// </summary>
    private int maxBtn = 16;
    // Use this for initialization
    void Start () {
        // The answer list is padded to maxBtn entries, and entries beyond maxBtn are dropped.
        string[] ansStrArray = ansStr.Split(',');
        for (int a = 0; a < maxBtn; a++)
        {
            if (a < ansStrArray.Length)
            {
                ansArray.Add(int.Parse(ansStrArray[a]));
            }
            else
            {
                // 0 is the wildcard value that check treats as always matching.
                ansArray.Add(0);
            }
        }
        string[] StartStrArray = StartStr.Split(',');
        for (int a = 0; a < StartStrArray.Length; a++)
        {
            
            // Sets the field named numb plus the 1-based position to the parsed value, e.g. "4,2"
            // sets numb1 = 4 and numb2 = 2, leaving the rest at 0.
            this.GetType().GetField("numb" + (a + 1)).SetValue(this, int.Parse(StartStrArray[a]));
        }


        btn1 = transform.Find("btn/1");
        btn2 = transform.Find("btn/2");
        btn3 = transform.Find("btn/3");
        btn4 = transform.Find("btn/4");
        btn5 = transform.Find("btn/5");
        btn6 = transform.Find("btn/6");
        btn7 = transform.Find("btn/7");
        btn8 = transform.Find("btn/8");
        btn9 = transform.Find("btn/9");
        btn10 = transform.Find("btn/10");
        btn11 = transform.Find("btn/11");
        btn12 = transform.Find("btn/12");
        btn13 = transform.Find("btn/13");
        btn14 = transform.Find("btn/14");
        btn15 = transform.Find("btn/15");
        btn16 = transform.Find("btn/16");
        // Unity's bool conversion treats a missing Transform as false, so absent slots are skipped
        // instead of throwing.
        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        }
        if (btn7)
        {
            NewEventInterface.AddOnEvent(btn7, Click, "onClick");
        }
        if (btn8)
        {
            NewEventInterface.AddOnEvent(btn8, Click, "onClick");
        }
        if (btn9)
        {
            NewEventInterface.AddOnEvent(btn9, Click, "onClick");
        }
        if (btn10)
        {
            NewEventInterface.AddOnEvent(btn10, Click, "onClick");
        }
        if (btn11)
        {
            NewEventInterface.AddOnEvent(btn11, Click, "onClick");
        }
        if (btn12)
        {
            NewEventInterface.AddOnEvent(btn12, Click, "onClick");
        }
        if (btn13)
        {
            NewEventInterface.AddOnEvent(btn13, Click, "onClick");
        }
        if (btn14)
        {
            NewEventInterface.AddOnEvent(btn14, Click, "onClick");
        }
        if (btn15)
        {
            NewEventInterface.AddOnEvent(btn15, Click, "onClick");
        }
        if (btn16)
        {
            NewEventInterface.AddOnEvent(btn16, Click, "onClick");
        }

        // Draws each child of "btn" from its current numb value. Children whose names are not "1"
        // to "16" are only cleared by init.
        for (int i = 0; i < transform.Find("btn").childCount; i++)
        {
            initBtnNumb(transform.Find("btn").GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Handles one click. A click on the selected slot deselects it. A first pick selects. A second
    /// pick either moves the selection, when the grid rule rejects the pair, or swaps the two slot
    /// values and then checks for a solution.
    /// </summary>
    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // A second click on the same slot undoes the selection.
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);
            return;
        }
        else
        {
            if (seleOBJ == null)
            {
                seleOBJ = go;
                showOutLin(go);
            }
            else
            {
                // Slot names must be integers, because int.Parse throws on any other name.
                int targetNumb = int.Parse(go.name);
                int oldNumb = int.Parse(seleOBJ.name);
                if (是否是九宫格)
                {
                    // Rows are slots 1–3, 4–6, and 7 and above. Within a row only horizontal
                    // neighbours swap: 5 and 6 differ by 1 and swap, but 4 and 6 do not, so the
                    // selection moves to the new slot instead.
                    if ((targetNumb <= 3 && oldNumb <= 3) || (targetNumb > 3 && targetNumb <= 6 && oldNumb > 3 && oldNumb <= 6) || (targetNumb > 6 && oldNumb > 6))
                    {
                        if ((targetNumb + 1) != oldNumb && (targetNumb - 1) != oldNumb)
                        {
                            print("1111----" + targetNumb + "--" + oldNumb);
                            // On a rejected pair the new slot becomes the selection. Its outline
                            // is shown first, then the old slot's is hidden.
                            showOutLin(go);
                            hideOutLine(seleOBJ);
                            seleOBJ = go;
                            return;
                        }
                    }
                    else
                    {
                        // Across rows only vertical neighbours, three apart, swap: 2 and 5 swap. 3
                        // and 4 differ by 1 but sit in different rows, so they are rejected.
                        if ((targetNumb + 3) != oldNumb && (targetNumb - 3) != oldNumb)
                        {
                            print("222----" + targetNumb + "--" + oldNumb);
                            showOutLin(go);
                            hideOutLine(seleOBJ);
                            seleOBJ = go;
                            return;
                        }
                    }
                }
                
                // Both values are read before either is written; writing first would make the
                // second read return the value just copied over.
                int nb1 = GetNumb(int.Parse(seleOBJ.name));
                int nb2 = GetNumb(int.Parse(go.name));
                
                SetNumb(seleOBJ, nb2);
                SetNumb(go, nb1);
                // Redraw both slots. init inside initBtnNumb also clears their outlines, so the
                // swapped pair shows no selection.
                initBtnNumb(go);
                initBtnNumb(seleOBJ);
                // Selection is cleared before check, so a solved board leaves no slot picked.
                seleOBJ = null;
                check();
            }
        }
    }
    /// <summary>
    /// Writes the value into the numb field that matches the slot's name; names outside "1" to "16"
    /// change nothing.
    /// </summary>
    private void SetNumb(GameObject go, int nmb)
    {
        switch (go.name)
        {
            case "1":
                numb1 = nmb;
                break;
            case "2":
                numb2 = nmb;
                break;
            case "3":
                numb3 = nmb;
                break;
            case "4":
                numb4 = nmb;
                break;
            case "5":
                numb5 = nmb;
                break;
            case "6":
                numb6 = nmb;
                break;
            case "7":
                numb7 = nmb;
                break;
            case "8":
                numb8 = nmb;
                break;
            case "9":
                numb9 = nmb;
                break;
            case "10":
                numb10 = nmb;
                break;
            case "11":
                numb11 = nmb;
                break;
            case "12":
                numb12 = nmb;
                break;
            case "13":
                numb13 = nmb;
                break;
            case "14":
                numb14 = nmb;
                break;
            case "15":
                numb15 = nmb;
                break;
            case "16":
                numb16 = nmb;
                break;
        }
    }
    /// <summary>
    /// Reads numbN for slot N. Numbers outside 1 to 16 give 0.
    /// </summary>
    private int GetNumb(int numb)
    {
        switch (numb)
        {
            case 1:
                return numb1;
            case 2:
                return numb2;
            case 3:
                return numb3;
            case 4:
                return numb4;
            case 5:
                return numb5;
            case 6:
                return numb6;
            case 7:
                return numb7;
            case 8:
                return numb8;
            case 9:
                return numb9;
            case 10:
                return numb10;
            case 11:
                return numb11;
            case 12:
                return numb12;
            case 13:
                return numb13;
            case 14:
                return numb14;
            case 15:
                return numb15;
            case 16:
                return numb16;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Each nested test compares a slot with its answer. When the answer is 0, the ternary
    /// substitutes the slot's own value, so the test is numbN == numbN and always passes. All
    /// sixteen must pass before GetCanOp() is asked. If it returns false, isOver stays false and
    /// the next swap checks again.
    /// </summary>
    private void check()
    {
        if (numb1 == ((int)ansArray[0] == 0 ? numb1 : (int)ansArray[0]))
        {
            if (numb2 == ((int)ansArray[1] == 0 ? numb2 : (int)ansArray[1]))
            {
                if (numb3 == ((int)ansArray[2] == 0 ? numb3 : (int)ansArray[2]))
                {
                    if (numb4 == ((int)ansArray[3] == 0 ? numb4 : (int)ansArray[3]))
                    {
                        if (numb5 == ((int)ansArray[4] == 0 ? numb5 : (int)ansArray[4]))
                        {
                            if (numb6 == ((int)ansArray[5] == 0 ? numb6 : (int)ansArray[5]))
                            {
                                if (numb7 == ((int)ansArray[6] == 0 ? numb7 : (int)ansArray[6]))
                                {
                                    if (numb8 == ((int)ansArray[7] == 0 ? numb8 : (int)ansArray[7]))
                                    {
                                        if (numb9 == ((int)ansArray[8] == 0 ? numb9 : (int)ansArray[8]))
                                        {
                                            if (numb10 == ((int)ansArray[9] == 0 ? numb10 : (int)ansArray[9]))
                                            {
                                                if (numb11 == ((int)ansArray[10] == 0 ? numb11 : (int)ansArray[10]))
                                                {
                                                    if (numb12 == ((int)ansArray[11] == 0 ? numb12 : (int)ansArray[11]))
                                                    {
                                                        if (numb13 == ((int)ansArray[12] == 0 ? numb13 : (int)ansArray[12]))
                                                        {
                                                            if (numb14 == ((int)ansArray[13] == 0 ? numb14 : (int)ansArray[13]))
                                                            {
                                                                if (numb15 == ((int)ansArray[14] == 0 ? numb15 : (int)ansArray[14]))
                                                                {
                                                                    if (numb16 == ((int)ansArray[15] == 0 ? numb16 : (int)ansArray[15]))
                                                                    {
                                                                        if (GetCanOp())
                                                                        {
                                                                            onOpen();
                                                                            isOver = true;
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
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns off the outline and clears the Image material on every child of the slot. Every child
    /// is expected to carry both _2dxFX_Outline and Image.
    /// </summary>
    private void hideOutLine(GameObject go)
    {
        for (int a = 0; a < go.transform.childCount; a++)
        {
            go.transform.GetChild(a).GetComponent<_2dxFX_Outline>().enabled = false;

            go.transform.GetChild(a).GetComponent<Image>().material = null;
        }
    }
    /// <summary>
    /// Enables the outline on all children, hidden ones included; only the active child, the shown
    /// value, is visible.
    /// </summary>
    private void showOutLin(GameObject go)
    {
        for (int a = 0; a < go.transform.childCount; a++)
        {
            go.transform.GetChild(a).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }
    /// <summary>
    /// Clears the slot, then activates the child named by its value. For example, slot "5" with
    /// numb5 = 2 shows its child "2". Each slot needs a child for every value it can hold, or Find
    /// returns null.
    /// </summary>
    private void initBtnNumb(GameObject go)
    {
        init(go);
        switch (go.name)
        {
            case "1":
                go.transform.Find(numb1 + "").gameObject.SetActive(true);
                break;
            case "2":
                go.transform.Find(numb2 + "").gameObject.SetActive(true); 
                break;
            case "3":
                go.transform.Find(numb3 + "").gameObject.SetActive(true); 
                break;
            case "4":
                go.transform.Find(numb4 + "").gameObject.SetActive(true); 
                break;
            case "5":
                go.transform.Find(numb5 + "").gameObject.SetActive(true); 
                break;
            case "6":
                go.transform.Find(numb6 + "").gameObject.SetActive(true); 
                break;
            case "7":
                go.transform.Find(numb7 + "").gameObject.SetActive(true); 
                break;
            case "8":
                go.transform.Find(numb8 + "").gameObject.SetActive(true); 
                break;
            case "9":
                go.transform.Find(numb9 + "").gameObject.SetActive(true); 
                break;
            case "10":
                go.transform.Find(numb10 + "").gameObject.SetActive(true); 
                break;
            case "11":
                go.transform.Find(numb11 + "").gameObject.SetActive(true); 
                break;
            case "12":
                go.transform.Find(numb12 + "").gameObject.SetActive(true); 
                break;
            case "13":
                go.transform.Find(numb13 + "").gameObject.SetActive(true); 
                break;
            case "14":
                go.transform.Find(numb14 + "").gameObject.SetActive(true); 
                break;
            case "15":
                go.transform.Find(numb15 + "").gameObject.SetActive(true); 
                break;
            case "16":
                go.transform.Find(numb16 + "").gameObject.SetActive(true); 
                break;
        }
    }
    /// <summary>
    /// Hides every child and resets its outline and material, so a slot drawn again never keeps an
    /// old value or selection highlight.
    /// </summary>
    private void init(GameObject go)
    {
        for (int a = 0; a < go.transform.childCount; a++)
        {
            
            go.transform.GetChild(a).gameObject.SetActive(false);
            go.transform.GetChild(a).GetComponent<_2dxFX_Outline>().enabled = false;

            go.transform.GetChild(a).GetComponent<Image>().material = null;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
