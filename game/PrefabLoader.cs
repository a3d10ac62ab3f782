using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a pool of prefab instances under its anchor, laid out in lines of _maxPerLine cells
/// (0 = one line) of _goSize plus the margins. The pool only grows, so a list may hold more
/// objects than asked for; the caller hides the extra ones.
/// </summary>
public class PrefabLoader : MonoBehaviour
{
    public GameObject prefab;

    public Vector2 _goSize;

    public float _horizontalMargin;

    public float _verticalMargin;

    public int _maxPerLine = 1;

    private Transform _newAnchorTransform = null;

    /// <summary>
    /// sizeList, when given, holds the size of each object in place of _goSize.
    /// </summary>
    public void GetGoList(int count, List<GameObject> goList, List<Vector3> sizeList = null)
    {
        Transform anchorTransform = GetNewAnchorTransform();

        while (goList.Count < count)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = anchorTransform;
            go.transform.localScale = prefab.transform.localScale;
            goList.Add(go);
        }

        ReSizeGoList(goList, sizeList);
    }

    public void ReSizeGoList(List<GameObject> goList, List<Vector3> sizeList)
    {
        float x = 0f;
        float y = 0f;
        float lineHeight = 0f;

        for (int i = 0; i < goList.Count; i++)
        {
            Vector3 size = new Vector3(_goSize.x, _goSize.y, 0f);
            if (sizeList != null && i < sizeList.Count)
            {
                size = sizeList[i];
            }

            if (_maxPerLine > 0 && i > 0 && (i % _maxPerLine) == 0)
            {
                x = 0f;
                y -= lineHeight + _verticalMargin;
                lineHeight = 0f;
            }

            goList[i].transform.localPosition = new Vector3(x, y, 0f);

            x += size.x + _horizontalMargin;
            if (size.y > lineHeight)
            {
                lineHeight = size.y;
            }
        }
    }

    /// <summary>
    /// The object the pooled instances hang under; moving it moves the whole list.
    /// </summary>
    public Transform GetNewAnchorTransform()
    {
        if (_newAnchorTransform == null)
        {
            GameObject anchorGo = new GameObject("NewAnchor");
            anchorGo.transform.parent = transform;
            anchorGo.transform.localPosition = Vector3.zero;
            anchorGo.transform.localScale = new Vector3(1f, 1f, 1f);
            _newAnchorTransform = anchorGo.transform;
        }

        return _newAnchorTransform;
    }
}
