/*
 * On Awake, loads the PJPanel prefab under the PanelRoot object, which is found by its path below
 * Canvas_scene.
 */
using UnityEngine;

public class OverScene_g6 : MonoBehaviour {

    void Awake() {
        PanelManager.GetInstance().LoadOther("Prefabs/public/PJPanel", GameObject.Find("Canvas_scene/PanelRoot").transform);
    }

}
