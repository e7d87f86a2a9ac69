/// <summary>
/// Social achievement IDs in two groups: 1000x for chapter clears, one per chapter, and 2000x for
/// level thresholds.
/// </summary>
public class SocialAchievementDef
{
	/// <summary>
	/// The clear of chapter N has ID 10000 + N, from 10001 to 10006.
	/// </summary>
	public const int CHAPTER1_CLEAR = 10001;    /// < 〜第１章をクリア
	public const int CHAPTER2_CLEAR = 10002;    /// < 〜第２章をクリア
	public const int CHAPTER3_CLEAR = 10003;    /// < 〜第３章をクリア
	public const int CHAPTER4_CLEAR = 10004;    /// < 〜第４章をクリア
	public const int CHAPTER5_CLEAR = 10005;    /// < 〜第５章をクリア
	public const int CHAPTER6_CLEAR = 10006;    /// < 〜第６章をクリア

	/// <summary>
	/// Level IDs rise by one while levels rise by ten. Level L maps to 20001 + (L − 20) / 10, so
	/// level 100 gives 20009.
	/// </summary>
	public const int LEVEL20_OVER = 20001;      /// < ハンターレベル20まで特訓
	public const int LEVEL30_OVER = 20002;      /// < ハンターレベル30まで特訓
	public const int LEVEL40_OVER = 20003;      /// < ハンターレベル40まで特訓
	public const int LEVEL50_OVER = 20004;      /// < ハンターレベル50まで特訓
	public const int LEVEL60_OVER = 20005;      /// < ハンターレベル60まで特訓
	public const int LEVEL70_OVER = 20006;      /// < ハンターレベル70まで特訓
	public const int LEVEL80_OVER = 20007;      /// < ハンターレベル80まで特訓
	public const int LEVEL90_OVER = 20008;      /// < ハンターレベル90まで特訓
	public const int LEVEL100_OVER = 20009;     /// < ハンターレベル100まで特訓
}
