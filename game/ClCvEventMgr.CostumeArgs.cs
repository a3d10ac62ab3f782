/*
 * Holds the EventArgs payloads for costumes: a result with a copied list of CostumeDataCv,
 * requests carrying one costume number to equip or remove, and a result giving the costume and
 * leader ids after either change.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ClCvEventMgr
{
    #region E033 : コスチューム取得
    // コスチュームデータ取得結果
    public class ResCostumeListEventArgs : EventArgs {
        public List<CostumeDataCv> _costumeDataCvList = new List<CostumeDataCv>();

        public ResCostumeListEventArgs(List<CostumeDataCv> costumeDataCvList) {
            // The list is copied into this instance, and a null list throws ArgumentNullException.
            _costumeDataCvList.AddRange(costumeDataCvList);
        }
    }
    #endregion

    #region E031 : E034 : コスチューム装着 / 解除
    // コスチューム装着リクエスト
    public class EquipCostumeEventArgs : EventArgs {
        // 装着対象のコスチュームの番号
        public long _costumeId;

        public EquipCostumeEventArgs(long costumeId) {
            _costumeId = costumeId;
        }
    }

    // コスチューム装着/解除結果
    public class ResEquippedCostumeDataEventArgs : EventArgs {
        public long _costumeId = -1;
        //リーダーID
        public long _leaderId = -1;

        /// <summary>
        /// Both ids start at -1 but are always overwritten here, so -1 appears only if the caller
        /// passes it.
        /// </summary>
        public ResEquippedCostumeDataEventArgs(long costumeId, long leaderId) {
            _costumeId = costumeId;
            _leaderId = leaderId;    
        }
    }

    // コスチューム解除リクエスト
    public class UnequipCostumeEventArgs : EventArgs {
        // 解除対象のコスチュームの番号
        public long _costumeNo;

        public UnequipCostumeEventArgs(long costumeNo) {
            _costumeNo = costumeNo;
        }
    }
    #endregion
}
