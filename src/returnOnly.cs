/*
 * Hooks a child named return to Click, which plays the button sound and calls PanelManager's
 * lastPanel(true).
 */
using UnityEngine;

public class returnOnly : MonoBehaviour
{

    Transform return_btn;


    void Start()
    {
        return_btn = transform.Find("return");
        NewEventInterface.AddOnEvent(return_btn, Click, "onClick");
    }


    public void Click(Transform tr)
    {
        if (tr == return_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

            PanelManager.GetInstance().lastPanel(true);
        }
    }
}
