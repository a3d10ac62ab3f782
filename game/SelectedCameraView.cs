/*
 * Holds inspector-editable settings for a camera object: a view toggle, two rectangles and object
 * references.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class SelectedCameraView : MonoBehaviour {

    public bool showView = true;
    public Rect ViewRect = new Rect(0, 0, 100, 100);
    public Rect ViewRect2 = new Rect(0, 0, 100, 100);
    public GameObject obj;
    public GameObject[] objs;
}
