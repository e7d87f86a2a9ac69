/*
 * Fills an exploration detail panel from SimJsonExploreData: title, duration, return-item count,
 * success-rate labels, monster icons in slot transforms, and which buttons are shown. Setup first
 * destroys the monster icons from the previous call. Update then recomputes the return countdown
 * every frame from SimParamManager.jsonExploreData through the returnTime setter, which formats it
 * as hours, minutes and seconds. The button getters expose the serialized buttons so other code
 * can bind to them.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// シミュレータUI：探索詳細情報
	/// </summary>
	public class SimUIExploreDetail : MonoBehaviour
	{
		/// <summary>
		/// 開始ボタンを返します
		/// </summary>
		/// <value>The button start.</value>
		public SimUIButton buttonStart
		{
			get { return _buttonStart; }
		}
		/// <summary>
		/// ロックボタンを返します
		/// </summary>
		/// <value>The button lock.</value>
		public SimUIButton buttonLock
		{
			get { return _buttonLock; }
		}
		/// <summary>
		/// 戻るボタンを返します
		/// </summary>
		/// <value>The button back.</value>
		public SimUIButton buttonBack
		{
			get { return _buttonBack; }
		}
		/// <summary>
		/// 帰還ボタンを返します
		/// </summary>
		/// <value>The button retire.</value>
		public SimUIButton buttonRetire
		{
			get { return _buttonRetire; }
		}
		/// <summary>
		/// 編成ボタンを返します
		/// </summary>
		/// <value>The button select.</value>
		public SimUIButton buttonSelect
		{
			get { return _buttonSelect; }
		}
		/// <summary>
		/// 報酬ボタンを返します
		/// </summary>
		/// <value>The button reward.</value>
		public SimUIButton buttonReward
		{
			get { return _buttonReward; }
		}
		/// <summary>
		/// ボーナスボタンを返します
		/// </summary>
		/// <value>The button bonus.</value>
		public SimUIButton buttonBonus
		{
			get { return _buttonBonus; }
		}
		/// <summary>
		/// アニメーションを取得します
		/// </summary>
		/// <value>The anime.</value>
		public Animation anime
		{
			get { return _anime; }
		}
		/// <summary>
		/// 探索データを設定します
		/// </summary>
		/// <param name="exploreData">Explore数据.</param>
		public void Setup(SimJsonExploreData exploreData)
		{
			// 前回設定していた情報を削除
			releaseData_();

			// 探索データが無い場合
			if (exploreData == null)
			{
				// With no data, only the old icons are released; labels, buttons and the lock icon
				// keep their previous contents.
				return;
			}
			// 探索データを保存しておく
			exploreData_ = exploreData;
			// 探索タイトルを設定する
			_labelTitle.text = exploreData_.title;
			// 探索時間
			_labelTime.text = exploreData_.needTime;
			// 帰還アイテム所持
			_labelBackCount.text = SysTextData.GetText("common_possession", SimItemUtil.GetItemNum(exploreData_.returnItemId, exploreData_.returnItemNum));
            // 成功確率
            for (int index = 0; index < exploreData_.successRate.Length; index++)
			{
				// Each successRate entry needs a matching label; "0.###" drops trailing zeros, so
				// 12.5 shows "12.5" and 33.33333 shows "33.333".
				_labelSuccess[index].text = SysTextData.GetText(
					"guild_result_percent",
					string.Format("{0:0.###}", exploreData_.successRate[index]));
			}
			// モンスターオブジェクトを取得しておく
			GameObject prefabMonster = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" );
			// 表示するモンスター枠制限
			int index2 = 0;
			// Only the first monsterMax slots stay visible; with monsterMax 3 and five slots,
			// slots 0–2 are shown and 3–4 are hidden.
			foreach(Transform itemTransform in _trsMonsters)
			{
				if(exploreData_.monsterMax > index2)
				{
					itemTransform.gameObject.SetActive(true);
				}
				else
				{
					itemTransform.gameObject.SetActive(false);
				}
				index2++;
			}
			// モンスター情報を設定
            if(exploreData_.monsters.Length > 0)
            {
			    // Every monster entry needs a slot transform at the same index; null entries leave
			    // a null icon, which releaseData_ skips.
			    monsterIcons_ = new SimUIGearIcon[exploreData_.monsters.Length];
			    for (int index = 0; index < exploreData_.monsters.Length; index++)
			    {
				    if (exploreData_.monsters[index] == null)
				    {
					    continue;
				    }
				    // モンスターアイコンを作成
				    monsterIcons_[index] =
				    prefabMonster
				    .InstantiateAsChild( _trsMonsters[index] )
				    .GetComponent<SimUIGearIcon>();
				    // モンスターを設定
				    monsterIcons_[index].Setup(
					    exploreData_.monsters[index].monsterId,
					    false,
					    exploreData_.monsters[index].monsterLv,
					    false,
					    0);
				    // モンスター情報を表示
				    monsterIcons_[index].showLabel
					    = SimUIGearIcon.IconLabel.Level
					    | SimUIGearIcon.IconLabel.Classes;
				    // 表示深さを調整する
				    SysUIUtil.AddDepthRecursively( monsterIcons_[index].gameObject, 100 );
			    }
            }

            // 探索中アイコン表示/非表示
            _goExploreNow.SetActive(exploreData_.isExploring);
			// 成功確率が出てなかったら今は表示しない
			float sumSuccessRate
				= exploreData.successRate[2]
				+ exploreData.successRate[1]
				+ exploreData.successRate[0];
			// The sum reads indices 0–2, so successRate must have at least three entries. A total
			// of zero disables the start or lock button, and either button shows only while
			// returnTime is 0; below this branch, a positive returnTime shows the back and retire
			// buttons and hides the select button.
			if (exploreData_.needItemId == 0)
			{
				_buttonStart.isEnable = (sumSuccessRate > 0);
				_buttonStart.isDisplay = exploreData_.returnTime == 0;
				// 開始ボタン以外は表示しない
				_buttonLock.isDisplay = false;
			}
			else
			{
				_buttonLock.isEnable = (sumSuccessRate > 0);
				_buttonLock.isDisplay = exploreData_.returnTime == 0;
				// ロックボタン以外は表示しない
				_buttonStart.isDisplay = false;
				// ロックの必要アイテム数を表示
				_labelLockCount.text = SysTextData.GetText(
					"common_possession",
					SimItemUtil.GetItemNum(
						exploreData_.needItemId,
						exploreData_.needItemNum));
				// 一時リソース削除行
				if (commonIcon_ != null)
				{
					// The previous lock-item icon is destroyed here, because releaseData_ frees
					// only the monster icons.
					Destroy(commonIcon_.gameObject);
					commonIcon_ = null;
				}
				// 新しいアイコンを（プールから）作成する
				commonIcon_ = SimObjectPool.CreateCommonIcon(_rootLockItem);
				commonIcon_.Setup(exploreData_.needItemId, 1, false, -1, 0);
			}

			// 戻るボタン切り替え
			_buttonBack.isDisplay = exploreData_.returnTime > 0;
			// 帰還ボタン切り替え
			_buttonRetire.isDisplay = exploreData_.returnTime > 0;
			// 編成ボタン切り替え
			_buttonSelect.isDisplay = (exploreData_.returnTime == 0);
		}
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			// デバック用のためNULLだったら更新しない
			if (SimParamManager.jsonExploreData == null)
			{
				// With no global explore data, the countdown label keeps its last value.
				return;
			}
			UpDateReturn();
		}
		/// <summary>
		/// Ups the date return.
		/// </summary>
		public void UpDateReturn()
		{
			// Adding 0.999 before truncation rounds up fractional seconds: 12.2 becomes 13 and
			// 12.0 stays 12. An input of -2 gives -1 and hides the label, while -0.5 gives 0.
			returnTime = (int)(SimParamManager.jsonExploreData.returnTime + 0.999f);
		}

		/// <summary>
		/// 戻りの時間
		/// </summary>
		/// <value>The return time.</value>
		public int returnTime
		{
			set
			{
				// 表示非表示切り替え
				_labelBackTime.gameObject.SetActive(value >= 0);
				// 非表示の場合は処理終了
				if (value < 0)
				{
					// Any negative value hides the label and skips formatting.
					return;
				}
				// 何時間か、何分、何秒か計算
				var wHour = value / 3600;
				// For 3725 seconds: wHour = 1, wMin = (3725 - 3600) / 60 = 2, and wSec = 3725 % 60
				// = 5, so the text is "1:02:05".
				var wMin = (value - wHour * 3600) / 60;
				var wSec = value % 60;
				// 時間を表示
				if (value >= 359999)
				{
					// 359999 is 99*3600 + 59*60 + 59, so any larger value shows 99:59:59 and the
					// hours never grow past two digits.
					wHour = 99;
					wMin = 59;
					wSec = 59;
				}
				_labelBackTime.text = SysStringExtension.FormatString("{0}:{1:D2}:{2:D2}", wHour, wMin, wSec);
			}
		}
		/// <summary>
		/// データを削除します
		/// </summary>
		public void releaseData_()
		{
			// Only the monster icons are freed; commonIcon_ is replaced separately in Setup.
			if (monsterIcons_ != null)
			{
				for (int index = 0; index < monsterIcons_.Length; index++)
				{
					if (monsterIcons_[index] != null)
					{
						Destroy(monsterIcons_[index].gameObject);
					}
				}

				monsterIcons_ = null;
			}
		}

		//--------------------------------------------------------------
		// 変数
		
		// モンスター情報
		private SimUIGearIcon[] monsterIcons_;
		// 表示ボタンたち
		[SerializeField] private UILabel _labelTitle;
		[SerializeField] private UILabel _labelTime;
		[SerializeField] private UILabel _labelBackTime;
		[SerializeField] private UILabel _labelBackCount;
		[SerializeField] private UILabel _labelLockCount;
		/// <summary>
		/// Indexed in the same order as exploreData.successRate.
		/// </summary>
		[SerializeField] private UILabel[] _labelSuccess;
        /// <summary>
        /// One slot per monster position; Setup toggles these against monsterMax and parents the
        /// icons under them.
        /// </summary>
        [SerializeField] private Transform[] _trsMonsters;
		[SerializeField] private SimUIButton _buttonStart;
		[SerializeField] private SimUIButton _buttonLock;
		[SerializeField] private SimUIButton _buttonBack;
		[SerializeField] private SimUIButton _buttonRetire;
		[SerializeField] private SimUIButton _buttonSelect;
		[SerializeField] private SimUIButton _buttonReward;
		[SerializeField] private SimUIButton _buttonBonus;
        [SerializeField] private Animation _anime;
		[SerializeField] private GameObject _goExploreNow;
		[SerializeField] private Transform _rootLockItem;
		// エクスプローラデータ
		private SimJsonExploreData exploreData_;
		// アイテム
		private SimUICommonIcon commonIcon_;
		//-------------------------------------------------------------
	}
}
