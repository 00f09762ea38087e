/*
 * Runs a 4x4 tile-swap picture puzzle. Each tile is a child named "1" to "16" whose own children
 * are the picture pieces, named by piece number, and numb1..numb16 record which piece each tile
 * shows, with every tile starting on its own number. Tapping one tile selects and outlines it.
 * Tapping another swaps their piece numbers, redraws both through initBtnNumb and runs check
 * against the answer that Start parses from ansStr. When every slot matches, onOpen is called.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class pingtuOP : baseGuizi
{
    /// <summary>
    /// Number of slots; Start pads or trims ansArray to exactly this many entries, which check
    /// reads by index 0..15.
    /// </summary>
    int maxBtn = 16;
    Transform click_btn;
    bool isOver;
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform btn9;
    Transform btn10;
    Transform btn11;
    Transform btn12;
    Transform btn13;
    Transform btn14;
    Transform btn15;
    Transform btn16;

    /// <summary>
    /// Tile picked by the first tap, or null when nothing is selected.
    /// </summary>
    public GameObject seleOBJ;

    /// <summary>
    /// Piece number shown on each tile; a swap exchanges two of these values, so together they
    /// always stay a permutation of 1..16.
    /// </summary>
    int numb1;
    int numb2;
    int numb3;
    int numb4;
    int numb5;
    int numb6;
    int numb7;
    int numb8;
    int numb9;
    int numb10;
    int numb11;
    int numb12;
    int numb13;
    int numb14;
    int numb15;
    int numb16;

    /// <summary>
    /// Comma-separated piece numbers, one per slot in tile order; a 0 or a missing entry leaves
    /// that slot unchecked.
    /// </summary>
    public string ansStr;
    public ArrayList ansArray = new ArrayList();


    void Start()
    {
        // Each entry goes through int.Parse, so every listed entry must be an integer or Start
        // throws. With ansStr "3,1", slot 1 needs piece 3, slot 2 needs piece 1, and slots 3 to 16
        // get 0.
        string[] strs = ansStr.Split(',');
        for (int i = 0; i < maxBtn; i++)
        {
            if (i < strs.Length)
            {
                ansArray.Add(int.Parse(strs[i]));
            }
            else
            {
                ansArray.Add(0);
            }
        }

        // Starting layout: every tile holds the piece matching its own name.
        numb1 = 1;
        numb2 = 2;
        numb3 = 3;
        numb4 = 4;
        numb5 = 5;
        numb6 = 6;
        numb7 = 7;
        numb8 = 8;
        numb9 = 9;
        numb10 = 10;
        numb11 = 11;
        numb12 = 12;
        numb13 = 13;
        numb14 = 14;
        numb15 = 15;
        numb16 = 16;
        // Looks up the tiles by direct child name; a missing tile stays null and gets no click
        // handler.
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        btn7 = transform.Find("7");
        btn8 = transform.Find("8");
        btn9 = transform.Find("9");
        btn10 = transform.Find("10");
        btn11 = transform.Find("11");
        btn12 = transform.Find("12");
        btn13 = transform.Find("13");
        btn14 = transform.Find("14");
        btn15 = transform.Find("15");
        btn16 = transform.Find("16");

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
        // Draws every child, not just the tiles found above, so each child's children must carry
        // _2dxFX_Outline and Image, or GetComponent returns null and the access throws. Children
        // with names outside 1..16 end up with all their pieces hidden.
        for (int i = 0; i < transform.childCount; i++)
        {
            initBtnNumb(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// SendMessage calls any method named open on the components of the grandparent object.
    /// </summary>
    void OpenBox()
    {
        transform.parent.parent.SendMessage("open");
    }

    /// <summary>
    /// Handles a tap in three cases: tapping the selected tile deselects it, tapping with nothing
    /// selected selects the tile, and tapping a second tile swaps the two tiles' piece numbers.
    /// </summary>
    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);
            return;
        }
        if (seleOBJ == null)
        {
            seleOBJ = go;
            showOutLin(go);
            return;
        }
        // Tile names are parsed as integers to find their slot; GetNumb gives 0 for names outside
        // 1..16.
        int num1 = GetNumb(int.Parse(seleOBJ.name));
        int num2 = GetNumb(int.Parse(go.name));
        // Both values are read before either is written, so the swap does not overwrite one with
        // the other. Example: tile 2 holds 5 and tile 7 holds 2; after the swap, tile 2 holds 2
        // and tile 7 holds 5.
        SetNumb(seleOBJ, num2);
        SetNumb(go, num1);

        // Redrawing also clears the outline left on the selected tile, since init turns off every
        // outline.
        initBtnNumb(go);
        initBtnNumb(seleOBJ);
        seleOBJ = null;
        // Checked after the swap is stored and drawn, so the opening uses the final layout.
        check();
    }

    /// <summary>
    /// Stores a piece number by tile name; names outside 1..16 are ignored.
    /// </summary>
    void SetNumb(GameObject go, int nmb)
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

    int GetNumb(int numb)
    {
        switch (numb)
        {
            case 1:                return numb1;
            case 2:                return numb2;
            case 3:                return numb3;
            case 4:                return numb4;
            case 5:                return numb5;
            case 6:                return numb6;
            case 7:                return numb7;
            case 8:                return numb8;
            case 9:                return numb9;
            case 10:                return numb10;
            case 11:                return numb11;
            case 12:                return numb12;
            case 13:                return numb13;
            case 14:                return numb14;
            case 15:                return numb15;
            case 16:                return numb16;
        }
        return 0;
    }

    /// <summary>
    /// Every slot must pass for onOpen to run. A slot passes when its answer is 0, because the
    /// ternary then compares the value with itself, or when the answer equals the tile's piece
    /// number. Example: with answers 3 and 1 and the rest 0, only tiles 1 and 2 matter.
    /// </summary>
    void check()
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
                                                                        onOpen();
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
    /// Deselecting only turns the outline off and removes the material from each piece image.
    /// </summary>
    void hideOutLine(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }
    /// <summary>
    /// Only enables the outline on each piece; the pieces keep whatever material they already have.
    /// </summary>
    void showOutLin(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }

    /// <summary>
    /// Hides every piece on the tile and then shows the one named after the tile's current number.
    /// Find returns null if no piece with that name exists, and the SetActive call would then
    /// throw.
    /// </summary>
    void initBtnNumb(GameObject go)
    {
        init(go);
        switch (go.name)
        {
            case "1":
                go.transform.Find((numb1) + string.Empty).gameObject.SetActive(true);
                break;
            case "2":
                go.transform.Find((numb2) + string.Empty).gameObject.SetActive(true);
                break;
            case "3":
                go.transform.Find((numb3) + string.Empty).gameObject.SetActive(true);
                break;
            case "4":
                go.transform.Find((numb4) + string.Empty).gameObject.SetActive(true);
                break;
            case "5":
                go.transform.Find((numb5) + string.Empty).gameObject.SetActive(true);
                break;
            case "6":
                go.transform.Find((numb6) + string.Empty).gameObject.SetActive(true);
                break;
            case "7":
                go.transform.Find((numb7) + string.Empty).gameObject.SetActive(true);
                break;
            case "8":
                go.transform.Find((numb8) + string.Empty).gameObject.SetActive(true);
                break;
            case "9":
                go.transform.Find((numb9) + string.Empty).gameObject.SetActive(true);
                break;
            case "10":
                go.transform.Find((numb10) + string.Empty).gameObject.SetActive(true);
                break;
            case "11":
                go.transform.Find((numb11) + string.Empty).gameObject.SetActive(true);
                break;
            case "12":
                go.transform.Find((numb12) + string.Empty).gameObject.SetActive(true);
                break;
            case "13":
                go.transform.Find((numb13) + string.Empty).gameObject.SetActive(true);
                break;
            case "14":
                go.transform.Find((numb14) + string.Empty).gameObject.SetActive(true);
                break;
            case "15":
                go.transform.Find((numb15) + string.Empty).gameObject.SetActive(true);
                break;
            case "16":
                go.transform.Find((numb16) + string.Empty).gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Resets each piece to hidden, with its outline off and its Image material cleared, so a tile
    /// never shows two pieces or a stale outline.
    /// </summary>
    void init(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }

    void Update()
    {

    }
}
