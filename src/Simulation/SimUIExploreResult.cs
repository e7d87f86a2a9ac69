/*
 * Shows an exploration result: title, experience, reward text, one of several success indicators,
 * monster icons and a reward icon. Setup destroys the previous monster icons and replaces the
 * reward icon. isEnd reports whether the close button was pressed since BeginAcceptButtonPress;
 * EndAcceptButtonPress stops further presses from counting.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// シミュレータUI：探索報酬情報
	/// </summary>
	public class SimUIExploreResult : MonoBehaviour
	{
		/// <summary>
		/// アニメーションを取得します
		/// </summary>
		/// <value>The anime.</value>
		public Animation anime
		{
			get { return _anime; }
		}
		
		/// <summary>
		/// 終了しているかどうか返します
		/// </summary>
		/// <value><c>true</c> if this instance is end; otherwise, <c>false</c>.</value>
		public bool isEnd
		{
			get { return isEnd_; }
		}

		/// <summary>
		/// 探索データを設定します
		/// </summary>
		/// <param name="exploreData">Explore数据.</param>
		public void Setup(SimJsonExploreResultData exploreData)
		{
			// 前回設定していた情報を削除
			releaseData_();

			// 探索データを保存しておく
			exploreData_ = exploreData;

			// 探索タイトルを設定する
			_labelTitle.text = exploreData_.title;
			// 探索した時に得られる経験値
			_labelExp.text = DRAROTEC.SysTextData.GetText(
				"explore_result_detail_exp",
				exploreData_.exp.ToString());
            _labelDetail.text = exploreData_.reward.detail;
            // 成功度合いを設定
            foreach (var text in _objSuccess)
			{
				text.SetActive(false);
			}
			// result is 1-based: 1 activates _objSuccess[0]. All indicators are hidden first so
			// that only one shows; a result of 0 or below throws.
			_objSuccess[exploreData_.result - 1].SetActive(true);

			// モンスターオブジェクトを取得しておく
			GameObject prefabMonster = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" );
			// モンスター枠制限
			foreach(Transform itemTransform in _trsMonsters)
			{
				// All slots are hidden first, and only slots with a non-null monster are shown
				// again, so empty positions stay hidden.
				itemTransform.gameObject.SetActive(false);
			}
			// モンスター情報を設定
			if(exploreData_.monsters.Length > 0)
			{
				// Each monster entry needs a slot at the same index in _trsMonsters; null entries
				// leave null icons, which releaseData_ skips.
				monsterIcons_ = new SimUIGearIcon[exploreData_.monsters.Length];
				for (int index = 0; index < exploreData_.monsters.Length; index++)
				{
					if (exploreData_.monsters[index] == null)
					{
						continue;
					}
					// 表示
					_trsMonsters[index].gameObject.SetActive(true);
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
			// 一時リソース削除行
			if (commonIcon_ != null)
			{
				// The reward icon is replaced on every Setup, because releaseData_ does not free
				// it.
				Destroy(commonIcon_.gameObject);
				commonIcon_ = null;
			}
			// 新しいアイコンを（プールから）作成する
			commonIcon_ = SimObjectPool.CreateCommonIcon(_rootReward);
			commonIcon_.Setup(exploreData.reward.iconId, 1, false, -1, 0);
			// The same +100 depth as the monster icons keeps the reward icon drawn above the
			// panel.
			DRAROTEC.SysUIUtil.AddDepthRecursively(commonIcon_.gameObject, 100);
		}

		/// <summary>
		/// データを削除します
		/// </summary>
		public void releaseData_()
		{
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

		/// <summary>
		/// ボタンの押下を許可する
		/// </summary>
		public void BeginAcceptButtonPress()
		{
			// isEnd_ is reset before subscribing, so a press from an earlier round does not count.
			isEnd_ = false;

			// Each call adds one subscription and each EndAcceptButtonPress removes one, so the
			// two calls must be paired.
			_buttonClose.onPressOn += OnPressEnd;
		}

		/// <summary>
		/// ボタンの押下を禁止する
		/// </summary>
		public void EndAcceptButtonPress()
		{
			_buttonClose.onPressOn -= OnPressEnd;
		}

		/// <summary>
		/// 終了時のボタン押下
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		protected void OnPressEnd(int buttonNo)
		{
			// buttonNo is not used; any press of the close button ends the screen.
			isEnd_ = true;
		}

		//--------------------------------------------------------------
		// 変数

		// 表示ボタンたち
		[SerializeField] private UILabel _labelTitle;
		[SerializeField] private UILabel _labelExp;
		[SerializeField] private UILabel _labelDetail;
		[SerializeField] private GameObject[] _objSuccess;
		[SerializeField] private Transform[] _trsMonsters;
		[SerializeField] private Animation _anime;
		[SerializeField] private Transform _rootReward;
		[SerializeField] private SimUIButton _buttonClose;
		// モンスター情報
		private SimUIGearIcon[] monsterIcons_;
		// エクスプローラデータ
		private SimJsonExploreResultData exploreData_;
		// 終了フラグ
		private bool isEnd_;
		/// <summary>
		/// The reward icon created by SimObjectPool.CreateCommonIcon; it is destroyed on the next
		/// Setup.
		/// </summary>
		private SimUICommonIcon commonIcon_;
		//-------------------------------------------------------------
	}
}
