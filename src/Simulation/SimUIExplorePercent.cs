/*
 * Sums the success rates of the bred monsters placed in an exploration, shows three percentages
 * and the placed-versus-maximum count, and writes the three values back into
 * exploreData.successRate. The third value is derived as whatever remains of 100 after the first
 * two.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// シミュレータUI：探索編集時成功率表示
	/// </summary>
	public class SimUIExplorePercent : MonoBehaviour
	{
		/// <summary>
		/// OKボタンを返します
		/// </summary>
		/// <value>The button ok.</value>
		public SimUIButton buttonOk
		{
			get{ return _buttonOk; }
		}

		/// <summary>
		/// リセットボタンを返します
		/// </summary>
		/// <value>The button reset.</value>
		public SimUIButton buttonReset
		{
			get{ return _buttonReset; }
		}

		/// <summary>
		/// 探索データを設定します
		/// </summary>
		/// <param name="exploreData">Explore数据.</param>
		public void Setup(SimJsonExploreData exploreData, SimJsonBreedMonsterData[] breedDatas)
		{
			// 編成数
			int cur_cnt = 0; 

			// 合計値計算
			float[] success = new float[3];

			// 成功確率計算
			foreach(var breed_data in breedDatas)
			{
				// Every matching pair of breed entry and slot adds to the count and the sums, so a
				// monster id that matches two slots is counted twice.
				foreach(var explore_data in exploreData.monsters)
				{
					if(explore_data == null)
					{
						continue;
					}
					if(explore_data.monsterId == breed_data.id)
					{
						cur_cnt++;

						int cnt = 0;
						foreach(var temp in breed_data.successRate)
						{
							// success has three elements, so a breed successRate with more than
							// three entries throws an IndexOutOfRangeException.
							success[cnt] += temp;
							cnt++;
						}
					}
				}
			}

			// 編成情報更新
			_labelMax.text = SysTextData.GetText("equip_fraction", cur_cnt, exploreData.monsterMax);

			// 大失敗（ありえない確率だけど）…100超えた分を失敗に引いていく
			success[2] = 100 - success[0] - success[1];
			// 失敗が0未満の場合
			if(success[2] < 0)
			{
				// スーパー成功からマイナス
				success[1] += success[2];
			}
			// 成功、スーパー成功が0未満でも大失敗が100以下でも0で固定
			if((success[0] <= 0 && success[1] <= 0) || success[2] < 0)
			{
				// With sums 70 and 40, success[2] = -10, success[1] becomes 30, and success[2] is
				// then clamped to 0, giving 70/30/0. With no rates at all, success[2] would be
				// 100, but this rule makes it 0, so the total stays 0.
				success[2] = 0;
			}
			if(success[1] < 0)
			{
				success[1] = 0;
			}
			// 大成功は100以上になる可能性もある
			if(success[0] > 100)
			{
				// Only the first value is capped; the second can still exceed 100 when the first
				// is small.
				success[0] = 100; 
			}

			// 成功確率設定
			_labelUltraSuccess.text = SysTextData.GetText(
				"guild_result_percent",
				string.Format("{0:0.###}", success[0]));
			// This writes into the caller's object, so SimUIExploreDetail later reads these
			// adjusted rates.
			exploreData.successRate[0] = success[0];

			_labelSuperSuccess.text = SysTextData.GetText(
				"guild_result_percent",
				string.Format("{0:0.###}", success[1]));
			exploreData.successRate[1] = success[1];

			_labelSuccess.text = SysTextData.GetText(
				"guild_result_percent",
				string.Format("{0:0.###}", success[2]));
			exploreData.successRate[2] = success[2];
		}

		// 探索詳細情報 
		[SerializeField] private UILabel _labelMax;
		[SerializeField] private UILabel _labelUltraSuccess;
		[SerializeField] private UILabel _labelSuperSuccess;
		[SerializeField] private UILabel _labelSuccess;
		// ボタン
		[SerializeField] private SimUIButton _buttonOk;
		[SerializeField] private SimUIButton _buttonReset;
	}
}
