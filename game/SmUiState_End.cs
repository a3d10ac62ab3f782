/*
 * Final UI state; its Start and Update are empty, so entering it adds no behaviour.
 */
using UnityEngine;

public class SmUiState_End : SmUiState
{
    void Start()
    {
    }

    void Update()
    {
    }
}
