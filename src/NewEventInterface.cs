/*
 * Attaches to an object a table of callbacks that receive its Transform. A tap fires "onClick".
 * "ButtononClick" fires from the object's Button when it has one, or from the tap when it does
 * not, so one registration works in both cases. The Button listener is added only once and looks
 * up the table when it fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Tap listener added to an object: one callback per event name ("onClick" tap, "ButtononClick"
/// Button click, or a tap when the object has no Button).
/// </summary>
public class NewEventInterface : MonoBehaviour, IPointerClickHandler
{
    public delegate void callBC(Transform tr);

    Dictionary<string, callBC> events = new Dictionary<string, callBC>();
    bool isButtonAdded;

    public static void AddOnEvent(Transform tr, callBC callbc, string eventName = "onClick")
    {
        // A null transform is ignored, so callers may pass the result of a failed Find.
        if (tr == null)
        {
            return;
        }
        NewEventInterface ev = tr.GetComponent<NewEventInterface>();
        if (ev == null)
        {
            ev = tr.gameObject.AddComponent<NewEventInterface>();
        }
        // Registering the same name again replaces the callback rather than adding a second one.
        ev.events[eventName] = callbc;

        Button btn = tr.GetComponent<Button>();
        if (eventName == "ButtononClick" && btn != null && !ev.isButtonAdded)
        {
            btn.onClick.AddListener(() => ev.call("ButtononClick"));
            ev.isButtonAdded = true;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        call("onClick");
        // When a Button exists, its own listener already fires "ButtononClick", and this check
        // stops the callback from running twice on one tap.
        if (GetComponent<Button>() == null)
        {
            call("ButtononClick");
        }
    }

    void call(string eventName)
    {
        callBC callbc;
        if (events.TryGetValue(eventName, out callbc))
        {
            callbc(transform);
        }
    }
}
