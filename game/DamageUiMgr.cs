/*
 * Pools damage-number objects on a stack. Init pre-creates a configured number as children, and
 * StartDamageAni pops one, or creates one when the stack is empty, places it, shows the damage and
 * binds it to a damage_card effect. The effect's instance id maps back to the object, and when the
 * effect reports Destroy, the object is deactivated and pushed back for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

//----------------------------------------------------------------------
// @brief ダメージUI管理クラス
//----------------------------------------------------------------------
public class DamageUiMgr : MonoBehaviour {
  // 変更後のキャンバス要素となるダメージUI
  public GameObject _DamageUi;
  // ダメージUIスタック
  private Stack<GameObject> _DamageUiStack = new Stack<GameObject>();
  // ダメージUISFX辞書（Key：SFX、Value：GameObject）
  protected Dictionary<int, GameObject> _damageUiSfxDic = new Dictionary<int, GameObject>();

  //========================================================
  // @brief 初期化
  //--------------------------------------------------------
  public void Init() {
    // The count comes from client settings; with zero, objects are created only on demand.
    for (int i = 0 ; i < ClientViewConst._setting._DamageUiPreloadCount ; ++i) {
      CreateDamageUi();
    }
  }
  //========================================================
  // @brief アクティベート
  //--------------------------------------------------------
  public void Activate() {
    // Deactivates only the pooled objects; objects still bound to a running effect are not
    // touched.
    foreach (GameObject damageUi in _DamageUiStack) {
      damageUi.GetComponent<DamageUiCtrl>().Deactivate();
    }
  }
  //========================================================
  // @brief ダメージ演出の開始
  // @param[in]  pos     座標
  // @param[in]  damage  ダメージ
  //--------------------------------------------------------
  public void StartDamageAni(Vector3 pos, int damage) {
    if (0 == _DamageUiStack.Count) {
      // When the pool is empty, one new object is created, so heavy damage bursts grow the pool.
      CreateDamageUi();
      // 生成数が0を超えていなければダメージUIが無い状態なので、処理を抜ける
      if (0 == _DamageUiStack.Count) {
        return;
      }
    }

    GameObject damageUi = _DamageUiStack.Pop();
    damageUi.transform.position = pos;
    damageUi.GetComponent<DamageUiCtrl>().ActivateAndUpdateUi(damage);

    // SFX再生
    SfxContainer damageCardSfxCon = SfxManager.instance.LoadSfxBySfxId("damage_card", DamageCard_SfxEventCb);
    // Binds the effect's Card slot to the popped object; the effect's instance id then becomes the
    // key for returning it.
    damageCardSfxCon.SetGameObjectSlot("Card", damageUi);

    // ダメージUI登録
    _damageUiSfxDic.Add(damageCardSfxCon.GetInstanceID(), damageUi);
  }
  //========================================================
  // @brief DamageCard(SFX)用の空スロットのイベントコールバック
  // @param[in]  sfxContainer    SFX
  // @param[in]  sfxEventType    SFXのイベントタイプ
  // @param[in]  slotName        空スロット名
  //--------------------------------------------------------
  private void DamageCard_SfxEventCb(SfxContainer sfxContainer, SfxEventType sfxEventType, string slotName) {
    // 破棄イベント
    if (SfxEventType.Destroy == sfxEventType) {
      // ダメージUIを初期化→プール
      int     sfxInstanceId = sfxContainer.GetInstanceID();
      // Uses the same instance id registered in StartDamageAni to find the object to return.
      GameObject  damageUi  = _damageUiSfxDic[sfxInstanceId];
      damageUi.GetComponent<DamageUiCtrl>().Deactivate();
      _DamageUiStack.Push(damageUi);
    }
  }
  //========================================================
  // @brief ダメージUIの生成
  //--------------------------------------------------------
  private void CreateDamageUi() {
    GameObject createdDamageUi = GameObject.Instantiate(_DamageUi, Vector3.zero, Quaternion.identity) as GameObject;
    // Parented under this manager so pooled objects live in its hierarchy.
    createdDamageUi.transform.parent = gameObject.transform;
    _DamageUiStack.Push(createdDamageUi);
  }
}
