/*
 * Carries agit data between sender and handler: one result type holding a list of AgitDataCv, and
 * two request types that each hold one agit id, one for equip and one for unequip.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ClCvEventMgr
{
    #region E035 : アジト取得
    // アジトデータ取得結果
    public class ResAgitListEventArgs : EventArgs {
        public List<AgitDataCv> _agitDataCvList = new List<AgitDataCv>();

        public ResAgitListEventArgs(List<AgitDataCv> agitDataCvList) {
            // The list is copied into this instance's own list, so later changes to the caller's
            // list don't show here. A null argument makes AddRange throw ArgumentNullException.
            _agitDataCvList.AddRange(agitDataCvList);
        }
    }
    #endregion

    #region E036 : アジト装備
    // アジト装備リクエスト
    public class EquipAgitEventArgs : EventArgs {
        // 装備対象のアジトの番号
        public long _agitId;

        public EquipAgitEventArgs(long agitId) {
            _agitId = agitId;
        }
    }
    #endregion

    #region E036 : アジト解除
    // アジト解除リクエスト
    public class UnequipAgitEventArgs : EventArgs {
        // 解除対象のアジトの番号
        public long _agitId;

        public UnequipAgitEventArgs(long agitId) {
            _agitId = agitId;
        }
    }
    #endregion
}
