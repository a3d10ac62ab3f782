using UnityEngine;

/// <summary>
/// Places one instance of prefab under itself when it wakes, so the owner finds it in _go at Init.
/// </summary>
public class PrefabSlot : MonoBehaviour
{
    public GameObject prefab;

    public GameObject _go;

    void Awake()
    {
        if (prefab != null)
        {
            _go = Instantiate(prefab) as GameObject;
            _go.transform.parent = transform;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = prefab.transform.localScale;
        }
    }
}
