/*
 * Animates the enhancement progress bar and level-ups for the enhanced card. Activate empties the
 * bar, clears the label, hides the level-up texture and starts a 6-second wait. After that wait,
 * Update advances a per-frame counter that drives the percent label and bar width. While the shown
 * level is below the new level, each 50 steps raise the shown level and play the level-up texture,
 * effect and sound. Once the levels match, the bar fills to the final ratio, ambient sound stops
 * and the effect UI is hidden a second later. UpdateData must supply the levels and ratio before
 * the wait ends, because Update only reads them once _isStart is set.
 */
using System.Collections;
using UnityEngine;

/// <summary>현자의 돌 연성 슬라이더 Ui</summary>
public class EnhanceSliderUiCtrl: UiCtrl {
    /// <summary>
    /// Bar width added per step: 50 steps of 11.56 give 578 for a full level.
    /// </summary>
    private const float _sacale = 11.56f;
    private const float _sacaleY = 15.0f;

    public UILabel _percent;
    public EnhancedKaizinCardUiCtrl _EnhancedKaizinCardUiCtrl;
    public UiCtrl _EnhanceSfxUi;
    public UITexture _levelUpTx;

    private SfxContainer _cardEffect;
    private SfxContainer _levelUp;
    private bool _isStart = false;
    private int _count = 0;
    private int _prevLv = -1;
    private int _nowLv = -1;
    private int _ratioPercent = -1;
    private UISprite _levelBar;

    public override void Activate() {
        base.Activate();

        _levelBar = _EnhancedKaizinCardUiCtrl._kaizinCardFullUiCtrl._kaizinCal;
        _levelBar.transform.localScale = new Vector3(0.0f, _sacaleY);
        _percent.text = string.Empty;

        // 레벨업 텍스쳐.
        SpriteLoader.LoadSprite(_levelUpTx, ResourcesDbMgr.GetPath("level_up"), null);
        _levelUpTx.gameObject.SetActive(false);

        // Update does nothing until SliderStar sets _isStart after this 6-second wait; SliderStar
        // then starts the progress ambient sound.
        StartCoroutine(SliderStar(6.0f));
    }

    public void UpdateData(int prevLv, int nowLv, int ratioPercent) {
        _prevLv = prevLv;
        _nowLv = nowLv;
        _ratioPercent = ratioPercent;
    }

    public override void Deactivate() {
        base.Deactivate();

        // 혹시 몰라서 해제.
        ClientViewConst._soundMgrCtrl.StopAmientAudio();
    }

    /// <summary>
    /// Moves one step per frame. The first branch fills levels still to climb, and the second fills
    /// the final level up to the ratio. Both pause while a loaded card effect is held.
    /// </summary>
    private void Update() {
        if (_isStart
            && _prevLv < _nowLv
            && _cardEffect == null 
            && _levelUp == null) {
            ++_count;
            _percent.text = CapDbMgr.GetCap("percent", _count * 2.0f);
            _levelBar.transform.localScale = new Vector3(_sacale * _count, _sacaleY);
            _levelUpTx.gameObject.SetActive(false);

            // After 50 steps (shown as 100%) the shown level rises by one, the bar empties, and
            // the level-up texture, effect and sound play. The card effect follows 0.2 s later
            // through LevelUpDelay.
            if (50 <= _count) {
                ++_prevLv;
                _EnhancedKaizinCardUiCtrl._kaizinCardFullUiCtrl.UpdateLevelUi(_prevLv);

                _count = 0;

                _levelBar.transform.localScale = new Vector3(0.0f, _sacaleY);
                _levelUpTx.gameObject.SetActive(true);

                _levelUp = SfxManager.instance.LoadSfxBySfxId("card_EF");
                _levelUp.SetGameObjectSlot("card", _levelUpTx.gameObject);
                StartCoroutine(LevelUpDelay(0.2f));
                ClientViewConst._soundMgrCtrl.OneShotPlay("enhance_levelup");
            }
        } else if (_isStart
            && _prevLv == _nowLv
            && _cardEffect == null) {
            ++_count;
            _percent.text = CapDbMgr.GetCap("percent", _count * 2.0f);
            _levelBar.transform.localScale = new Vector3(_sacale * _count, _sacaleY);

            // The limit is half the ratio because each step is 2%. For example, a ratio of 37
            // stops at step 19 (38%), and the label is then set to exactly 37.
            if (_count >= _ratioPercent / 2.0f) {
                _count = 0;
                _isStart = false;

                _percent.text = CapDbMgr.GetCap("percent", _ratioPercent);

                ClientViewConst._soundMgrCtrl.StopAmientAudio();
                StartCoroutine(EndDelay(1.0f));
            }
        }
    }

    private IEnumerator SliderStar(float time) {
        yield return new WaitForSeconds(time);
        _isStart = true;
        
        ClientViewConst._soundMgrCtrl.PlayAmientAudio("enhance_progress");
    }
    private IEnumerator EndDelay(float time) {
        yield return new WaitForSeconds(time);
        // Hides the effect UI one second after the final fill.
        _EnhanceSfxUi.Deactivate();
    }
    private IEnumerator LevelUpDelay(float time) {
        yield return new WaitForSeconds(time);
        _cardEffect = SfxManager.instance.LoadSfxBySfxId("card_EF");
        _cardEffect.SetGameObjectSlot("card", _EnhancedKaizinCardUiCtrl._kaizinCardFullUiCtrl.gameObject);
    }
}
