// アタックのアクションパラメータ
public class RaidAttackActionParam : AttackActionParam
{

}

// 必殺技のアクションパラメータ
public class RaidSpecialActionParam : SpecialActionParam
{
	// カードのレアリティごとの数
	public int kaizinCardCount;
}

// サーチのアクションパラメータ
public class RaidSearchActionParam : SearchActionParam
{
}

// 回避のアクションパラメータ
public class RaidProvokeActionParam : EvadeActionParam
{
}

// 睡眠のアクションパラメータ
public class RaidSleepActionParam : SleepActionParam
{
}

// 掩護のアクションパラメータ
public class RaidCollaboActionParam : SupportActionParam
{
	// レアリティ最大のdbId
	public int maxRarityDbId;

	// カウント用
	public int partsCardCount;
}
