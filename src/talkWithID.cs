/*
 * Shows talk talkID through GameManager either once at Start or, when isEnableCall is set, each
 * time the object is enabled.
 */
using UnityEngine;

public class talkWithID : MonoBehaviour
{
    public int talkID;
    public bool isEnableCall;
    void Start()
    {
        if (!isEnableCall)
        {
            GameManager.GetInstance().showTalk(talkID);
        }
    }

    void OnEnable()
    {
        if (isEnableCall)
        {
            GameManager.GetInstance().showTalk(talkID);
        }
    }

    void Update()
    {

    }
}
