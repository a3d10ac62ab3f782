/*
 * Holds the EventArgs payloads for growing kaizin cards. Enhancing with material cards, evolving,
 * extending the level and enhancing skills each have a request type and a result type. Requests
 * carry the base card, the chosen materials or options, and the money needed; results carry the
 * card data before and after the change. The two material search results are built with only a
 * callback, and their slot lists, counts and flags are filled in afterwards by the code that
 * builds them.
 */
using System;
using System.Collections.Generic;
using static Entity;

public partial class ClCvEventMgr
{
    #region E004 海人カード強化
    public class ReqEnhancedKaizinCardEventArgs : EventArgs {
        public long _baseKaizinCardNo;
        public List<long> _materialKaizinCardNoList = new List<long>();
        public long _requiredMoney;

        public ReqEnhancedKaizinCardEventArgs(long baseKaizinCardNo, List<long> materialKaizinCardNoList, long requiredMoney) {
            _baseKaizinCardNo = baseKaizinCardNo;
            // The material numbers are copied into this instance's list. Duplicates are kept as
            // given, because AddRange does no de-duplication. A null list throws
            // ArgumentNullException.
            _materialKaizinCardNoList.AddRange(materialKaizinCardNoList);
            _requiredMoney = requiredMoney;
        }
    }

    public class ResEnhancedKaizinCardEventArgs : EventArgs {
        public bool _canEnhance = false;
        public KaizinCardDataCv _kaizinCardDataCv;
        public int _prevCardLv;

        /// <summary>
        /// _canEnhance is false unless the caller passes true. The card data comes paired with
        /// _prevCardLv, so a handler can show the change from that level.
        /// </summary>
        public ResEnhancedKaizinCardEventArgs(KaizinCardDataCv kaizinCardDataCv, int prevCardLv, bool canEnhance) {
            _kaizinCardDataCv = kaizinCardDataCv;
            _prevCardLv = prevCardLv;
            _canEnhance = canEnhance;
        }
    }

    #endregion

    #region E005 海人カード進化

    // 進化素材カード確認
    public class SearchEvolveMaterialsEventArgs : EventArgs {
        public long _baseCardNo;
        public int _baseCardId;
        //進化可能なら次の画面へ、不能ならメッセージ等
        public CallbackType _cb;

        /// <summary>
        /// cb defaults to null, so a caller that needs no follow-up may omit it. _baseCardId is an
        /// int here, while the level-extension search request takes a long.
        /// </summary>
        public SearchEvolveMaterialsEventArgs(long baseCardNo, int baseCardId, CallbackType cb = null) {
            _baseCardNo = baseCardNo;
            _baseCardId = baseCardId;
            _cb = cb;
        }
    }
    // 一括処理（ぶっとばし）からも呼ばれる
    public class ResSearchEvolveMaterialsEventArgs : EventArgs {
        //Mat1のステータス
        public MatCardStatus _mat1_AllEquippedOrLinkedOrLock;

        //Mat2ステータス
        public MatCardStatus _mat2_AllEquippedOrLinkedOrLock;

        //Mat3のステータス
        public MatCardStatus _mat3_AllEquippedOrLinkedOrLock;

        //海人カードリストインデックス0
        public List<KaizinCardDataCv> _mat1KaizinList = new List<KaizinCardDataCv>();
        //パーツカードリストインデックス0
        public List<PartsCardDataCv> _mat1PartsList = new List<PartsCardDataCv>();
        //指定進化素材（上記以外のアイテム）のアイテムID
        public int _mat1NormItemId = -1;


        //海人カードリストインデックス1
        public List<KaizinCardDataCv> _mat2KaizinList = new List<KaizinCardDataCv>();
        //パーツカードリストインデックス1
        public List<PartsCardDataCv> _mat2PartsList = new List<PartsCardDataCv>();
        //指定進化素材（上記以外のアイテム）のアイテムID
        public int _mat2NormItemId = -1;


        //海人カードリストインデックス2
        public List<KaizinCardDataCv> _mat3KaizinList = new List<KaizinCardDataCv>();
        //パーツカードリストインデックス2
        public List<PartsCardDataCv> _mat3PartsList = new List<PartsCardDataCv>();
        //指定進化素材（上記以外のアイテム）のアイテムID
        public int _mat3NormItemId = -1;

        //進化補助アイテムの数
        public int _curMasterEvolveItemCount;

        // 進化補助アイテムのマスターID
        public int _masterEvolveItemId = -1;

        //レシピ取得結果
        public bool _hasNoRecipe = false;

        //コールバック先
        public CallbackType _cb;

        /// <summary>
        /// Only the callback is set. Until the builder assigns the rest, a handler sees empty
        /// material lists, item ids of -1, a helper item count of 0 and _hasNoRecipe false.
        /// </summary>
        public ResSearchEvolveMaterialsEventArgs(CallbackType cb) {
            _cb = cb;
        }

    }

    // 海人カード進化
    public class ReqEvolveKaizinCardEventArgs : EventArgs {

        //進化対象の海人カード、複数の素材カード、複数の補助アイテムカード（可変）、資金
        public EvolveSelectedCardData _evolveSelectedCardData;
        public long _reqMoney;

        /// <summary>
        /// The money required travels separately from the selection held in EvolveSelectedCardData.
        /// </summary>
        public ReqEvolveKaizinCardEventArgs(EvolveSelectedCardData evolveSelectedCardData, long reqMoney) {
            _evolveSelectedCardData = evolveSelectedCardData;
            _reqMoney = reqMoney;
        }
    }

    // 海人カード進化の結果

    public class ResEvolveKaizinCardEventArgs : EventArgs {
        public KaizinCardDataCv _evolvingKaizinCardDataCv;
        public KaizinCardDataCv _evolvedKaizinCardDataCv;

        /// <summary>
        /// Carries the card data both before and after evolving, so a handler can compare the two.
        /// </summary>
        public ResEvolveKaizinCardEventArgs(KaizinCardDataCv evolvingKaizinCardDataCv, KaizinCardDataCv evolvedKaizinCardDataCv) {
            _evolvingKaizinCardDataCv = evolvingKaizinCardDataCv;
            _evolvedKaizinCardDataCv = evolvedKaizinCardDataCv;
        }
    }

    #endregion

    #region E003 海人カードレベル拡張

    // 進化素材カード確認
    public class ReqSearchExtendLvMaterialsEventArgs : EventArgs {
        public long _baseCardNo;
        public long _baseCardId;
        //素材検索済みなら次の画面へ、不能ならメッセージ等
        public CallbackType _cb;

        /// <summary>
        /// As in the evolve search, cb is optional; here both card values are longs.
        /// </summary>
        public ReqSearchExtendLvMaterialsEventArgs(long baseCardNo, long baseCardId, CallbackType cb = null) {
            _baseCardNo = baseCardNo;
            _baseCardId = baseCardId;
            _cb = cb;
        }
    }
    // 一括処理（ぶっとばし）からも呼ばれる
    public class ResSearchExtendLvMaterialsEventArgs : EventArgs {
        /// <summary>
        /// Holds a single requirement count, defaulting to 0. The evolve search result has three
        /// material slots instead of one.
        /// </summary>
        public int _materialReqCount1;

        //存在する素材の検索結果
        public List<KaizinCardDataCv> _materialKaizinList1 = new List<KaizinCardDataCv>();

        //正常に検索できたか
        public bool _hasNoRecipe = false;

        //コールバック先
        public CallbackType _cb;

        /// <summary>
        /// Only the callback is set. The count, the material list and the recipe flag keep their
        /// defaults until assigned.
        /// </summary>
        public ResSearchExtendLvMaterialsEventArgs(CallbackType cb) {
            _cb = cb;
        }

    }

    // 海人カードレベル拡張
    public class ReqExtendLvKaizinCardEventArgs : EventArgs {

        //レベル拡張対象の海人カード、複数の素材カード、資金
        public ExtendLvSelectedCardData _selectedCardData;
        public long _reqMoney;

        /// <summary>
        /// As with evolving, the money travels separately from ExtendLvSelectedCardData.
        /// </summary>
        public ReqExtendLvKaizinCardEventArgs(ExtendLvSelectedCardData selectedCardData, long reqMoney) {
            _selectedCardData = selectedCardData;
            _reqMoney = reqMoney;
        }
    }

    // 海人カードレベル拡張の結果
    public class ResExtendLvKaizinCardEventArgs : EventArgs {
        public KaizinCardDataCv _extendingLvKaizinCardDataCv;
        public KaizinCardDataCv _extendedLvKaizinCardDataCv;

        /// <summary>
        /// Carries the card data before and after the level extension.
        /// </summary>
        public ResExtendLvKaizinCardEventArgs(KaizinCardDataCv extendingLvKaizinCardDataCv, KaizinCardDataCv extendedLvKaizinCardDataCv) {
            _extendingLvKaizinCardDataCv = extendingLvKaizinCardDataCv;
            _extendedLvKaizinCardDataCv = extendedLvKaizinCardDataCv;
        }
    }

    #endregion

    #region E012 海人スキル強化
    public class ReqEnhanceKaizinSkillEventArgs : EventArgs {
        public KaizinCardDataCv _baseCardDataCv;
        public bool _useStatProtector;
        /// <summary>
        /// The whole base KaizinCardDataCv is sent rather than a card number. The protector option
        /// is a plain flag.
        /// </summary>
        public ReqEnhanceKaizinSkillEventArgs(KaizinCardDataCv baseCardDataCv, bool useStatProtector) {
            _baseCardDataCv = baseCardDataCv;
            _useStatProtector = useStatProtector;
        }
    }

    public class ResEnhanceKaizinSkillEventArgs : EventArgs {
        public int _successType;
        public KaizinCardDataCv _baseKaizinCardDataCv;
        public KaizinCardDataCv _resultKaizinCardDataCv;

        /// <summary>
        /// _successType is a plain int whose values this class does not define. The base and result
        /// card data let a handler compare the card before and after.
        /// </summary>
        public ResEnhanceKaizinSkillEventArgs(int successType, KaizinCardDataCv baseKaizinCardDataCv, KaizinCardDataCv resultKaizinCardDataCv) {
            _successType = successType;
            _baseKaizinCardDataCv = baseKaizinCardDataCv;
            _resultKaizinCardDataCv = resultKaizinCardDataCv;
        }
    }
    #endregion
}
