/*
 * Draws one event quest entry in a list. Setup stores the whole quest array and renders the entry
 * at listIndex: frame, lock details, period, unlock slot, title, banner, badge, entry restrictions
 * and remaining challenges. WrapSetup repeats Setup on the stored array, so a cell that has been
 * set up once can be pointed at another entry. Texture paths are built from zero-padded ids. The
 * window uses the button and jsonData accessors to wire clicks and to read the quest being shown.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimUIEventQuestCell : SimUICell
	{

		#region members
		private SimJsonEventQuestData jsonData_;
		private SimJsonEventQuestData[] jsonDatas_;

		[SerializeField]
		private UILabel	_labelTitle = null;

		[SerializeField]
		private UILabel _labelLimit = null;


		[SerializeField]
		private GameObject	_goLimit = null;

		[SerializeField]
		private SimUIButton _button = null;

		[SerializeField]
		private SimUITextureLoader	_texBanner = null;

		[SerializeField]
		private SimUITextureLoader	_texPlate = null;

		[SerializeField]
		private SimUIBadgeNotice	_badge = null;

		[SerializeField]
		private SimUIQuestLimitation	_questLimitation = null;

		[SerializeField]
		private GameObject			_goLock = null;

		[SerializeField]
		private GameObject			_goLockInfo = null;

		[SerializeField]
		private SimUITextureLoader	_texLock = null;

		[SerializeField]
		private UILabel				_labelLock = null;

		[SerializeField]
		private UILabel				_labelLock2 = null;

		[SerializeField]
		private GameObject			_goOepn = null;

		[SerializeField]
		private GameObject			_goOepnByKey = null;

		[SerializeField]
		private GameObject			_goOepnByAuto = null;

		[SerializeField]
		private UILabel				_labelOepn = null;

		[SerializeField]
		private GameObject			_goClearLimit = null;

		[SerializeField]
		private UILabel				_labelClearLimit = null;
		#endregion


		#region properties
		/// <summary>
		/// ボタンプロパティ.
		/// </summary>
		public SimUIButton button { get { return _button; } }

		/// <summary>
		/// 錠ありかどうか.
		/// </summary>
		public bool locked
		{ set {
			// This setter treats both lock objects as optional, whereas Setup uses them without
			// checks.
			if(_goLock != null) {
				_goLock.SetActive(value);
			}
			if(_goLockInfo != null) {
				_goLockInfo.SetActive(value);
			}
		} }

		/// <summary>
		///  期間表示.
		/// </summary>
		public string limit
		{ set {
			// Forces the key variant of the unlock slot and replaces its text, whatever the quest
			// data says.
			_goOepn.SetActive(true);
			_goOepnByKey.SetActive(true);
			_goOepnByAuto.SetActive(false);
			_labelOepn.text = value;
		} }

		/// <summary>
		/// JsonData.
		/// </summary>
		public SimJsonEventQuestData jsonData { get { return jsonData_; } }
		#endregion


		#region methods
		/// <summary>
		/// Json付きセットアップ.
		/// </summary>
		public void Setup(SimJsonEventQuestData[] jsonDatas, int cellNo, int listIndex)
		{
			jsonDatas_ = jsonDatas;
			// listIndex must lie within jsonDatas, or this indexing throws.
			jsonData_ = jsonDatas_[listIndex];

			_texPlate.filename = GetFrameFilename(jsonData_.frameId);
			_goLock.SetActive(jsonData_.isLock);
			_goLockInfo.SetActive(jsonData_.isLock);
			// The key icon, key message and free-unlock text are written only for locked quests;
			// for unlocked ones the old values stay, hidden along with the lock objects.
			if(jsonData_.isLock) {
				//鍵
				_texLock.filename = GetItemFilename(jsonData_.unlockItemId);
				//鍵のアイテム名
				_labelLock.text = SysTextData.GetText(
					"quest_event_key_message",
					SimItemUtil.GetItemName(jsonData_.unlockItemId)
				);
				//期間
				_labelLock2.text = jsonData_.unlockFreeDetail;
			}

			//イベント期間
			_goLimit.SetActive(!jsonData_.limit.IsNullOrEmpty());
			//イベント期間
			_labelLimit.text = jsonData_.limit;

			// 解放枠.
			_goOepn.SetActive(!jsonData_.isLock && jsonData_.unlockItemId != 0);
			// 解放枠を鍵で解放するか.
			_goOepnByKey.SetActive(jsonData_.unlockByKey);
			// Exactly one of the key and auto variants is active for each quest.
			_goOepnByAuto.SetActive(!jsonData_.unlockByKey);

			// 解放時間.
			if(jsonData_.unlockCount > 0) {
				// 解放回数.
				_labelOepn.text = jsonData_.unlockRemainCount + "回";
			}
			else {
				// 解放期限.
				_labelOepn.text = jsonData_.unlockLimit;
			}

			//狼煙の名称
			_labelTitle.text = jsonData_.title;

			//狼煙の画像
			_texBanner.filename = GetBannerFilename(jsonData_.bannerId);

			//バッジ
			_badge.Setup(jsonData_.mark);

			// _questLimitation is optional. Every quest with a non-empty qualify string is passed
			// to Setup in order, so the last one is the final call.
			if(_questLimitation != null) {
				var isQualify = false;
				foreach(var item in jsonData_.questData) {
					if(!item.qualify.IsNullOrEmpty()) {
						_questLimitation.Setup(item.qualify);
						isQualify = true;
					}
				}
				// Clearing here means a later Setup without any restriction does not keep an
				// earlier entry's restriction.
				if(!isQualify) {
					_questLimitation.Clear();
				}
			}

			// 残り挑戦回数.
			_goClearLimit.SetActive(jsonData_.restChallenge != 0);
			// The text is formatted even when restChallenge is 0 and its object is hidden.
			_labelClearLimit.text = SysTextData.GetText(
				"quest_rest_challenge",
				jsonData_.restChallenge
			);
		}

		/// <summary>
		/// 後からJson.
		/// </summary>
		public override void WrapSetup(int cellNo, int listIndex)
		{
			// Base bookkeeping runs first, then the cell is redrawn from the array stored by the
			// last Setup. Before any Setup, jsonDatas_ is null and the indexing throws.
			base.WrapSetup(cellNo, listIndex);

			Setup(jsonDatas_, cellNo, listIndex);
		}

		/// <summary>
		/// d8 pads to eight digits; for example, bannerId 12 gives banner_quest_event_00000012.png.
		/// </summary>
		private string GetBannerFilename(int bannerId)
		{
			return DRAROTEC.SysStringExtension.FormatString(
				"Assets/DLC/2DTextures/Quest_Event_Banner/banner_quest_event_{0:d8}.png",
				bannerId
			);
		}

		/// <summary>
		/// Frame ids are padded to four digits; for example, 3 gives quest_frame_event_0003.png.
		/// </summary>
		private string GetFrameFilename(int frameId)
		{
			return DRAROTEC.SysStringExtension.FormatString(
				"Assets/DLC/2DTextures/Quest_Event_Banner/quest_frame_event_{0:d4}.png",
				frameId
			);
		}

		private string GetItemFilename(int itemId) {
			return DRAROTEC.SysStringExtension.FormatString(
				"Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png",
				itemId
			);
		}

		private string GetTrail(int eventType)
		{
			// An eventType of 3 gives "gold", and every other value gives "platina".
			return eventType == 3 ? "gold" : "platina";
		}
		#endregion
	}
}
