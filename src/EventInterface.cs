/*
 * Attaches an event table to an object so that a tap on it, or a change of its Slider, sends a
 * named message to a target GameObject, with the tapped object as the argument. AddOnEvent adds
 * the component only once per object, and the Slider listener reads the table when it fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Sends target the method with btn on a tap ("onClick") or a slider change ("onSliderChang").
/// </summary>
public class EventInterface : MonoBehaviour, IPointerClickHandler
{
    Dictionary<string, System.Action> events = new Dictionary<string, System.Action>();
    bool isSliderAdded;

    public static void AddOnEvent(GameObject btn, GameObject target, string method, string eventName = "onClick")
    {
        EventInterface ev = btn.GetComponent<EventInterface>();
        if (ev == null)
        {
            ev = btn.AddComponent<EventInterface>();
        }
        // Replaces any earlier action under the same name, so each event name keeps only the
        // latest target and method.
        ev.events[eventName] = () => target.SendMessage(method, btn);

        Slider slider = btn.GetComponent<Slider>();
        // isSliderAdded stops a second listener from being added when the same name is registered
        // again. The one listener goes through call, so it always runs the action that is current.
        if (eventName == "onSliderChang" && slider != null && !ev.isSliderAdded)
        {
            slider.onValueChanged.AddListener(value => ev.call("onSliderChang"));
            ev.isSliderAdded = true;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        call("onClick");
    }

    void call(string eventName)
    {
        System.Action action;
        if (events.TryGetValue(eventName, out action))
        {
            action();
        }
    }
}
