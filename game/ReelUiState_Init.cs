/*
 * Starting reel state; it adds no behavior of its own.
 */
using UnityEngine;

public class ReelUiState_Init : ReelUiState {

}
