/*
 * Volume settings popup with two sliders bound to audioManager: mainVoice to the volume selected
 * by true and effectVoice to the one selected by false. Awake loads both current volumes into the
 * sliders and registers onSliderChang for changes. The close button destroys the panel at once,
 * without the shrink tween the other panels use.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class voicePanel : MonoBehaviour
{
    Transform close_btn1;

    Transform root;

    Transform slider_mainVoice;
    Transform effect_voice;


    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f);
        close_btn1 = transform.Find("root/close");
        slider_mainVoice = transform.Find("root/mainVoice");
        effect_voice = transform.Find("root/effectVoice");

        // The sliders are filled before their handler is registered.
        slider_mainVoice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(true);
        effect_voice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(false);

        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");

        EventInterface.AddOnEvent(slider_mainVoice.gameObject, gameObject, "onSliderChang", "onSliderChang");
        EventInterface.AddOnEvent(effect_voice.gameObject, gameObject, "onSliderChang", "onSliderChang");

    }

    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == close_btn1)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Writes the moved slider's current value back with the same flag that was used to read it.
    /// </summary>
    public void onSliderChang(GameObject go)
    {
        Transform tr = go.transform;

        if (tr == slider_mainVoice)
        {
            float val = slider_mainVoice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(val, true);
        }
        else if (tr == effect_voice)
        {
            float val = effect_voice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(val, false);
        }

    }



    void Update()
    {

    }
}
