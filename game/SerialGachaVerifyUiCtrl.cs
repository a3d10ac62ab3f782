using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the cards in mini views and attaches a card effect to each one. The gachaCard array has
/// ten fixed slots, so a list may hold at most ten cards and no more than _cardCopy has entries.
/// Deactivate unloads all ten slots.
/// </summary>
public class SerialGachaVerifyUiCtrl : UiCtrl {
    public KaizinCardFullMiniUiCtrl[] _cardCopy;
    public UITexture _bgTexture;

    private SfxContainer[] gachaCard = new SfxContainer[10];
    private int _sfxCount;
    private int _sfxMaxCount;

    public override void Activate() {
        base.Activate();
    }

    public override void Deactivate() {
        base.Deactivate();
        for (int i = 0; i < 10; i++) {
            SfxManager.instance.UnloadSfx(gachaCard[i]);
        }
    }

    public void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCv) {
        // The count drives both this loop and the effect loops below.
        _sfxMaxCount = kaizinCardDataCv.Count;
        for (int i = 0; i < _sfxMaxCount; i++) {
            _cardCopy[i].ActivateAndUpdateUi(kaizinCardDataCv[i]);
        }
    }

    public void UpdateAndActivate(List<KaizinCardDataCv> kaizinCardDataCv) {
        Activate();
        UpdateUi(kaizinCardDataCv);
    }

    /// <summary>
    /// Sends the completion event before hiding.
    /// </summary>
    public void HandleCloseBtn() {
        CvEventMgr.SendSerialPremiumVerifyCompleteEvent(null);
        Deactivate();
    }

    public void SfxStart() {
        TotalOnShotSfx();
    }

    private IEnumerator Delay() {
        // Staggered variant: places one effect every 0.2 s by restarting itself. Past the last
        // card it resets the counter and waits 1.5 s.
        if (_sfxCount > _sfxMaxCount - 1) {
            _sfxCount = 0;
            StopCoroutine("Delay");
            yield return new WaitForSeconds(1.5f);
        } else {
            gachaCard[_sfxCount] = SfxManager.instance.LoadSfxBySfxId("PlotConsecutivelyGachaCard");
            gachaCard[_sfxCount].SetPosition(_cardCopy[_sfxCount].transform.position.x, _cardCopy[_sfxCount].transform.position.y);
            gachaCard[_sfxCount].SetGameObjectSlot("card", _cardCopy[_sfxCount].gameObject);
            yield return new WaitForSeconds(0.2f);
            _sfxCount++;
            StartCoroutine(Delay());
        }
    }

    /// <summary>
    /// Places all effects in the same frame, each at its card's position, then resets the counter
    /// for the next run.
    /// </summary>
    private void TotalOnShotSfx() {
        while (_sfxCount < _sfxMaxCount) {
            gachaCard[_sfxCount] = SfxManager.instance.LoadSfxBySfxId("PlotConsecutivelyGachaCard");
            gachaCard[_sfxCount].SetPosition(_cardCopy[_sfxCount].transform.position.x, _cardCopy[_sfxCount].transform.position.y);
            gachaCard[_sfxCount].SetGameObjectSlot("card", _cardCopy[_sfxCount].gameObject);
            _sfxCount++;
        }
        _sfxCount = 0;
    }

    public void TotalUnLoadSfx() {
        for (int i = 0; i < gachaCard.Length; i++) {
            SfxManager.instance.UnloadSfx(gachaCard[i]);
        }
    }
}
