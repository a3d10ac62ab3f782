/*
 * Shows an acquired-coin amount on a digit board and places its title left of the board, 28 units
 * per character of the amount, so the two do not touch.
 */
using UnityEngine;

//----------------------------------------------------------------------
// @brief	コインUIコントローラー
//----------------------------------------------------------------------
public class CoinUiCtrl : UiCtrl{
  public GameObject			_AcquiredCoinTitleUi;
  public SfxDigitBoard		_AcquiredCoinBoard;

  public void UpdateUi(long coin) {
    _AcquiredCoinBoard.SetNumberWindingSmart(coin, 0.1f, 3f);

    // コイン総額タイトルと数値の接触回避
    int coinLength = coin.ToString().Length;
    // Example: 12345 has 5 characters, so the title's x becomes the board's x minus 140; a minus
    // sign also counts.
    float offsetx = _AcquiredCoinBoard.gameObject.transform.localPosition.x - coinLength * 28f;
    Vector3 addPos = _AcquiredCoinTitleUi.transform.localPosition;
    addPos.x = offsetx;
    _AcquiredCoinTitleUi.transform.localPosition = addPos;
  }
}
