/*
 * Shows a click effect where the mouse presses this object's collider. The effect prefab is loaded
 * once from Resources and cached, any previous effect instance is destroyed, and a new one is
 * placed under Canvas_ui at the pointer position converted into that canvas's local space.
 */
using DG.Tweening;
using UnityEngine;

public class sc_clickEffivt : MonoBehaviour {

    GameObject profbs, showItem;
    Transform root;
    Canvas canvas;

    void Start () {
        root = GameObject.Find("Canvas_ui").transform;
        canvas = root.GetComponent<Canvas>();
    }

    private void OnMouseDown() {

        if (profbs == null) {
            profbs = Resources.Load("Prefabs/public/clickEffect") as GameObject;
        }

        if (showItem!=null)
        {
            DestroyImmediate(showItem);
        }

        Vector2 pos = Vector2.one;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            (RectTransform)canvas.transform,
            Input.mousePosition,
            canvas.worldCamera,
            out pos);
        showItem = Instantiate(profbs);
        // Passing false keeps the prefab's local layout, so the localPosition set next is measured
        // in the canvas's space.
        showItem.transform.SetParent(root, false);
        showItem.transform.localPosition = new Vector3(pos.x, pos.y, 0);

    }

}
