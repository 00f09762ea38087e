/*
 * Loops a typing animation of five dots: over clears the text, types them over one second, then
 * restarts itself through OnKill.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class loadingText : MonoBehaviour {
    private Text tt;

    void Start() {
        tt = transform.GetComponent<Text>();
        over();
    }

    private void over() {
        tt.text = string.Empty;
        tt.DOText(".....", 1).OnKill(over);
    }

    // Update is called once per frame
    void Update() {

    }
}
