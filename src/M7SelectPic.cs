/*
 * A keypad lock that works in two stages. First the player picks one cat picture and one box
 * picture with four buttons, and Btn_IsOK turns the pair into a key string and a Type. Then keypad
 * presses build up an entry in stringList, which is shown in m_Text. When the entry equals the
 * key, the GetItem object for that Type is shown and LockOpen runs. Until Btn_IsOK has run with
 * both picks made, m_Key stays null, and the entry is a non-null string, so it can never match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class M7SelectPic : LockBase
{

    public int MaxKey = 4;

    public Image[] m_Images;

    //  以下切換按鈕次數
    private int ClickCat;
    private int ClickBox;

    //  以下切換選擇圖片，先判斷平面橘貓圖或顏色圖，再來是紙箱顏色
    private int SelectCat;
    private int SelectBox;

    public Text m_Text;
    // 解開保險箱資訊
    private string m_Key;
    private System.Collections.Generic.List<string> stringList = new System.Collections.Generic.List<string>();

    private int Type;
    public GameObject[] GetItem;

    public Image IsOK;


    public override void Btn_TriggerClick(int index)
    {

        // A zero-length fade puts the text back to full opacity at once.
        m_Text.DOFade(1f, 0f);

        // The pressed trigger's str picks the action: "backspace" removes the last token, "delete"
        // clears everything, and any other str is added as a token, so a token may be longer than
        // one character.
        switch (m_Triggers[index].GetComponent<LockClickInputItem>().str)
        {
            case "backspace":
                if (stringList.Count != 0)
                {
                    stringList.RemoveAt(stringList.Count - 1);
                }
                break;
            case "delete":
                stringList.Clear();
                break;
            default:
                stringList.Add(m_Triggers[index].GetComponent<LockClickInputItem>().str);
                break;
        }

        // The limit counts tokens, not characters. For example, with MaxKey 4, a fifth token makes
        // Count 5, which goes to the red-flash branch instead.
        if (stringList.Count <= MaxKey)
        {
            string s = string.Empty;
            foreach (var item in stringList)
            {
                s += item;
            }

            if (m_Text != null)
            {
                m_Text.text = s;
            }

            // The entry only opens the lock when the joined tokens equal m_Key exactly.
            if (s == m_Key)
            {
                UpdataShow();
                if (Type == 1)
                {
                    GetItem[0].SetActive(true);
                    LockOpen();
                }
                else if (Type == 2) {
                    GetItem[1].SetActive(true);
                    LockOpen();
                } 
                else if (Type == 3)
                {
                    GetItem[2].SetActive(true);
                    // The GetTruePic flag is only recorded by the third pairing, and only if it is
                    // not already set.
                    if (!GameDataManager.GetOperation("GetTruePic"))
                    {
                        GameDataManager.SetOperation("GetTruePic");
                    }
                    LockOpen();
                } 
                else if (Type == 4)
                {
                    GetItem[3].SetActive(true);
                    LockOpen();
                }
            }
            Debug.Log(m_Key);
        }
        else
        {
            // The text flashes red three times. The callback then empties the entry, redraws it
            // and sets the colour back to white.
            m_Text.DOColor(Color.red, 0.1f).SetLoops(3, LoopType.Yoyo).OnComplete (delegate
            {
                stringList.Clear();
                UpdataShow();
                m_Text.color = Color.white;
            });
        }
    }

    /// <summary>
    /// Rebuilds the display from stringList. When called after a Clear, it blanks the text.
    /// </summary>
    private void UpdataShow()
    {
        string s = string.Empty;
        foreach (var item in stringList)
        {
            s += item;
        }

        if (m_Text != null)
        {
            m_Text.text = s;
        }
    }

    // 設定哪張是選定的照片
    public void Btn_SetBWCat() {
        // Resets IsOK to white, since it turns grey after a confirm, and shows image 0 instead of
        // image 1. ClickCat counts presses so that Btn_IsOK can require at least one cat pick.
        IsOK.color = Color.white;
        m_Images[0].enabled = true;
        m_Images[1].enabled = false;
        SelectCat = 1;
        ClickCat++; 
    }

    public void Btn_SetColorCat() {
        IsOK.color = Color.white;
        m_Images[1].enabled = true;
        m_Images[0].enabled = false;
        SelectCat = 2;
        ClickCat++;
    }

    public void Btn_SetBWBox() {
        IsOK.color = Color.white;
        // Box pick: image 2 is shown and image 3 hidden. SelectBox gets 1 here and 2 in the next
        // method.
        m_Images[2].enabled = true;
        m_Images[3].enabled = false;
        SelectBox = 1;
        ClickBox++;
    }

    public void Btn_SetColorBox()
    {
        IsOK.color = Color.white;
        m_Images[3].enabled = true;
        m_Images[2].enabled = false;
        SelectBox = 2;
        ClickBox++;
    }


    public void Btn_IsOK() 
    {
        // Both counters must be at least 1. Each of them only rises with a setter that also gives
        // its Select value 1 or 2, so exactly one of the four branches below runs.
        if (ClickBox >= 1 && ClickCat >= 1)
        {
            IsOK.color = Color.grey;
            if (!GameDataManager.GetOperation("M7PicSelectOK"))
            {
                GameDataManager.SetOperation("M7PicSelectOK");
            }
            // Confirming turns on the Button component of every keypad trigger.
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].GetComponent<Button>().enabled = true;
            }
            
            // For example, with the colour cat (2) and the plain box (1), the third branch sets
            // Type 3 and shows images 9 and 10.
            if (SelectCat == 1 && SelectBox == 1)
            {
                m_Key = "091";
                Type = 1;
                m_Images[8].enabled = true;
                m_Images[9].enabled = false;
                m_Images[10].enabled = true;
                m_Images[11].enabled = false;
            } 
            else if (SelectCat == 1 && SelectBox == 2)
            {
                m_Key = "147";
                Type =2;
                m_Images[8].enabled = true;
                m_Images[9].enabled = false;
                m_Images[10].enabled = false;
                m_Images[11].enabled = true;
            }
            else if (SelectCat == 2 && SelectBox == 1)
            {
                m_Key = "098";
                Type = 3;
                m_Images[8].enabled = false;
                m_Images[9].enabled = true;
                m_Images[10].enabled = true;
                m_Images[11].enabled = false;
            } 
            else if (SelectCat == 2 && SelectBox == 2)
            {
                m_Key = "154";
                Type =4;
                m_Images[8].enabled = false;
                m_Images[9].enabled = true;
                m_Images[10].enabled = false;
                m_Images[11].enabled = true;
            }
        }

    }

}
