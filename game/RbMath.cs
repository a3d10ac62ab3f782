using UnityEngine;

public class RbMath 
{
	// ex. 전체체력 10000, 현재체력 8000인 경우 80 으로 계산함. 
	public static int GetPercent(int srcValue, int targetValue) {
		// Integer division drops the fraction, for example 2 of 3 gives 66. A targetValue of zero
		// throws, and srcValue above about 21 million overflows int when multiplied by 100.
		return (srcValue * 100 ) / targetValue;
	}

	// int return 의 경우 소수점 이하가 버려져 다른 계산결과가 나오는 문제 있음. 정교함이 필요한 경우 float 으로 리턴. 
	public static float GetPercentF(int srcValue, int targetValue) {
		// The multiply is still done in int, so it overflows for the same large srcValue; the
		// division is in float, so 2 of 3 gives 66.666.
		return (float)(srcValue * 100 ) / targetValue;
	}
	
	// ex. 0.4 -> 40 %.
	public static int GetPercent(float ratio) {
		// Convert.ToInt32 rounds to the nearest value and sends halves to even, for example 0.125
		// gives 12.5, which becomes 12.
		return System.Convert.ToInt32(ratio * 100);
	}

	// ex const데이터의 퍼센티지 값을 계산해서 실제 값을 내줌 
	// srcValue 전체 100%의 값. percent 0~100.
	public static int GetAmount(int srcValue, int percent) {
		// Truncates toward zero, for example 333 at 10 percent gives 33.
		int value = (srcValue * percent) / 100;
		return value;
	}

	// ex const데이터의 퍼센티지 값에서, 0~1의 Ratio 값으로 리턴. 주로 Slider에 사용됨.
	// percent 0~100.	
	public static float GetRatio(int percent) {
		float ratio = (float) percent / 100.0f;
		return ratio;
	}
}
