using UnityEngine;
using System.Reflection;

/// <summary>
/// Base of every puzzle: what happens when it is solved, its saved shown state, and an optional
/// prerequisite (bool field checkbool1 of a component on the open panel named checkTrans1).
/// </summary>
public class baseGuizi : MonoBehaviour
{
    public bool 完成后是否隐藏自己;
    public GameObject 完成后要打开的OBJ;
    public GameObject CallObj;

    public string saveOpenInfoKey;
    public bool DefaultValue;

    public string checkTrans1;
    public string checkbool1;

    public string Overed_Open_guizi;
    public string Overed_Dont_Open_guizi;

    public void onOpen()
    {
        if (完成后是否隐藏自己)
        {
            gameObject.SetActive(false);
        }
        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.SetActive(true);
        }
        OtherCheck();
    }

    public bool GetCanOp()
    {
        if (checkTrans1 == string.Empty || checkbool1 == string.Empty)
        {
            return true;
        }
        return getbool(PanelManager.GetInstance().GetPanel(checkTrans1), checkbool1);
    }

    public bool getbool(Transform tr, string boolName)
    {
        if (tr == null)
        {
            return false;
        }
        foreach (MonoBehaviour mb in tr.GetComponents<MonoBehaviour>())
        {
            FieldInfo field = mb.GetType().GetField(boolName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null && field.FieldType == typeof(bool))
            {
                return (bool)field.GetValue(mb);
            }
        }
        return false;
    }

    /// <summary>
    /// Saves the completion states (also for puzzles that hide themselves later), shows
    /// Overed_Open_guizi and hides Overed_Dont_Open_guizi (found beside this puzzle), saving theirs.
    /// </summary>
    public void OtherCheck()
    {
        if (完成后是否隐藏自己)
        {
            saveOpenState(gameObject, false);
        }
        if (完成后要打开的OBJ != null)
        {
            saveOpenState(完成后要打开的OBJ, true);
        }
        setOther(Overed_Open_guizi, true);
        setOther(Overed_Dont_Open_guizi, false);
    }

    void setOther(string name, bool state)
    {
        if (name == string.Empty)
        {
            return;
        }
        Transform tr = transform.parent.Find(name);
        if (tr != null)
        {
            tr.gameObject.SetActive(state);
            saveOpenState(tr.gameObject, state);
        }
    }

    void saveOpenState(GameObject go, bool state)
    {
        baseGuizi guizi = go.GetComponent<baseGuizi>();
        if (guizi != null && guizi.saveOpenInfoKey != string.Empty)
        {
            GameInfoDataManager.GetInstance().ChangeOPState(guizi.saveOpenInfoKey, state);
        }
    }
}
