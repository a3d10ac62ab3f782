/*
 * Animates a UISlider's value a little each frame from Update, in one of two modes.
 * PlayAniToTargetSliderValue moves the value toward a target at a signed speed and snaps to it on
 * arrival. PlayAniByTotalSliderValue advances by a fixed total, wrapping past 1 back toward 0, and
 * then snaps to a target. Both modes end through StopAni, whose Reset clears every field so Update
 * returns early until the next Play call.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// スライダーのアニメーション制御.
/// </summary>
public class SliderAniCtrl : MonoBehaviour
{
	/// <summary>
	/// スライダーが持つ UISlider.
	/// </summary>
	public GameObject _slider;
	/// <summary>
	/// スライダー値の加算値.
	/// </summary>
	public float _speed;

	/// <summary>
	/// Units of slider value per second; negative when animating down toward a lower target.
	/// </summary>
	private float _slideValueAniSpeed;   			// アニメーション速度.
	private SliderAniType _sliderAniType;          	// 再生中のアニメーションのタイプ（“指定の値までアニメーション”、“指定の値だけアニメーション”）
	private bool _isPlaying; 						// アニメーション再生中かどうか.
	private float _targetSliderValue;				// 最終的なスライダーの値.
	private float _totalSliderValueToAni;			// 今回アニメーションさせるスライダー値の総量.


	void Start () {
	}

	void Update ()
	{
		// アニメーション再生中では無い時.
		if (_isPlaying == false) {
			return;
		}

		// 今回のフレームで再生するエフェクト演出の量を決める.
		float sliderValueToAni = _slideValueAniSpeed * Time.deltaTime;

		// 再生中のアニメーションのタイプ毎の演算処理.
		switch (_sliderAniType) {
		case SliderAniType.AniToTarget:
			UpdateAniToTarget(sliderValueToAni);
			break;

		case SliderAniType.AniByValue:
			UpdateAniByTotalSliderValue(sliderValueToAni);
			break;

		default:
			// _sliderAniType の値が無効な値の場合は何もしない.
			break;
		}
	}

	/// <summary>
	/// 手動でＵＩのスライダーを、念で押した値までアニメーションさせる更新処理
	/// </summary>
	private void UpdateAniToTarget(float sliderValueToAni)
	{
		_slider.GetComponent<UISlider>().sliderValue += sliderValueToAni;

		// スライダーの値加算.
		bool isPlus = (sliderValueToAni > 0.0f) && (_slider.GetComponent<UISlider>().sliderValue >= _targetSliderValue);
		// Reaching or passing the target in the direction of travel counts as arrival, so an
		// overshoot is snapped back to the exact target.
		bool isMinus = (sliderValueToAni < 0.0f) && (_slider.GetComponent<UISlider>().sliderValue <= _targetSliderValue);
		if (isPlus || isMinus) {
			_slider.GetComponent<UISlider>().sliderValue = _targetSliderValue;
			StopAni();
		}
	}

	/// <summary>
	/// 手動でＵＩのスライダーを、念で押した値だけアニメーションさせる更新処理
	/// </summary>
	private void UpdateAniByTotalSliderValue(float sliderValueToAni)
	{
		// スライダーの値加算.
		_slider.GetComponent<UISlider>().sliderValue += sliderValueToAni;

		// Subtracting 1 wraps the bar instead of clamping it, so a total above 1 runs whole laps.
		// For example, a step of 0.3 from 0.9 lands on 0.2.
		if (_slider.GetComponent<UISlider>().sliderValue >= 1) {
			var tmpDecVal = _slider.GetComponent<UISlider>().sliderValue - 1;
			_slider.GetComponent<UISlider>().sliderValue = tmpDecVal;
		}

		// 今回フレームで再生するエフェクト演出の量を再生管理対象から減算.
		_totalSliderValueToAni -= sliderValueToAni;

		// 今回再生するエフェクト演出の量が完了したかどうか判定.
		// 念で押した分をアニメーションさせきったと判定.
		if (_totalSliderValueToAni <= 0.0f) {
			// Completion is judged by the remaining total, not by the slider value. A total of 1.5
			// at speed 0.5 takes about 3 seconds and one wrap before the final snap.
			_slider.GetComponent<UISlider>().sliderValue = _targetSliderValue;
			StopAni();
		}
	}

	/// <summary>
	/// このクラスの第三者提供用メソッド.
	/// 最終的に指定のスライダー値になるまでアニメーション再生をし始める.
	/// </summary>
	/// <param name="targetSliderValue">スライダー値.</param>
	public void PlayAniToTargetSliderValue(float targetSliderValue)
	{
		if(targetSliderValue >= _slider.GetComponent<UISlider>().sliderValue)
		{
			_sliderAniType = SliderAniType.AniToTarget;
			_targetSliderValue = targetSliderValue;
			_slideValueAniSpeed = _speed;
			_isPlaying = true;
		}
		else
		{
			_sliderAniType = SliderAniType.AniToTarget;
			_targetSliderValue = targetSliderValue;
			_slideValueAniSpeed = -1 * _speed;
			_isPlaying = true;
		}
	}

	/// <summary>
	/// このクラスの第三者提供用メソッド.
	/// 指定のスライダー値だけアニメーション再生をし始める.
	/// </summary>
	/// <param name="totalSliderValue">Total slider value.</param>
	/// <param name="targetSliderValue">Target slider value.</param>
	public void PlayAniByTotalSliderValue(float totalSliderValue, float targetSliderValue)
	{
		// Non-positive totals are ignored and leave any running animation as it was. This mode
		// always moves upward at _speed.
		if (totalSliderValue > 0)
		{
			_sliderAniType = SliderAniType.AniByValue;
			_totalSliderValueToAni = totalSliderValue;
			_targetSliderValue = targetSliderValue;
			_slideValueAniSpeed = _speed;
			_isPlaying = true;
		}
	}

	/// <summary>
	/// アニメーションの終了処理
	/// </summary>
	private void StopAni()
	{
		Reset();
	}

	/// <summary>
	/// スライダーを指定の値に設定するメソッド
	/// </summary>
	/// <param name="targetSliderValue"></param>
	public void SetTargetSliderValue(float targetSliderValue)
	{
		// Sets the value directly without touching the animation state, so a running animation
		// continues from the new value.
		_slider.GetComponent<UISlider>().sliderValue = targetSliderValue;
	}

	/// <summary>
	/// 非表示状態へ遷移する前に、初期化を掛ける
	/// </summary>
	private void Reset()
	{
		_slideValueAniSpeed = 0.0f;
		_sliderAniType = SliderAniType.InvalidType;
		_isPlaying = false;
		_targetSliderValue = 0.0f;
		_totalSliderValueToAni = 0.0f;
	}
}
