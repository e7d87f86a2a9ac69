/*
 * Configures the home quest buttons from home data. Each button's number is set to its quest type,
 * and its visibility, title, balloons and monster icon follow the matching quest icon entry.
 * Gacha, event and advent buttons are locked when a menu limit names their menu.
 * SetEventQuestBadge updates the event button's badge.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIMainHomeQuest : MonoBehaviour
	{
		//------------------------------------------------------------------
		// ● ボタンなどの情報設定
		//------------------------------------------------------------------
		[Serializable]
		public class ButtonInfo
		{
			public SimQuestType		_type;				// ボタン種別
			public SimUIButton		_button;			// ボタンオブジェクト
			public GameObject		_goBalloon;			// 吹き出しオブジェクト
			public UILabel[]		_labelBalloons;		// 吹き出し文字列
			public SimUIBadgeNotice	_badge;				// お知らせバッジ
			public GameObject		_goLock;			// ロックオブジェクト
			public UILabel			_labelLock;			// ロック文字列
			
			public SimUITextureLoader[]		_texMonsters;		// 画像
			public GameObject				_goBalloonMonster;	// モンスター画像を含む吹き出しオブジェクト
			
			public GameObject		_goTitle;			// クエストタイトルオブジェクト
		}


		//------------------------------------------------------------------
		// ● SerializeField
		//------------------------------------------------------------------
		// ボタンなどの情報リスト
		[SerializeField] private ButtonInfo[] _buttonInfos;
		public ButtonInfo[] buttonInfos	{ get { return _buttonInfos; } }
		
		// 「ゲームのススメ」
		[SerializeField] private SimUIButton _buttonWeb;
		public SimUIButton buttonWeb	{ get { return _buttonWeb; } }
		
		
		//------------------------------------------------------------------
		// ● 更新処理
		//------------------------------------------------------------------
		public void Setup()
		{
			// ボタン情報
			foreach (var info in _buttonInfos) {
				// Press callbacks receive this number, which SimHomeQuestWindow casts back to a
				// quest type.
				info._button.buttonNo = (int)info._type;
				var iconInfo = SimParamManager.jsonHome.questIcon.Find(p => p.type == (int)info._type);
				// Without an icon entry, the button shows in its default enabled state with no
				// balloons.
				if (iconInfo == null) {
					info._button.isDisplay = true;
					info._button.isEnable = true;
					info._goBalloon.SetActive(false);
					if (info._goTitle != null) {
						info._goTitle.SetActive(true);
					}
					if (info._goBalloonMonster != null) {
						info._goBalloonMonster.SetActive(false);
					}
				}
				// ボタン情報がある場合はより細かい設定をする
				else {
					info._button.isDisplay = !iconInfo.hide;
					if (info._goTitle != null) {
						info._goTitle.SetActive(!iconInfo.hide);
					}
					if (info._goBalloon != null) {
						info._goBalloon.SetActive(!iconInfo.hide && !iconInfo.message.IsNullOrEmpty());
						foreach (var y in info._labelBalloons) {
							y.text = iconInfo.message;
						}
					}
					if (info._goBalloonMonster != null) {
						info._goBalloonMonster.SetActive(!iconInfo.hide && iconInfo.monsterId != 0);
						foreach(var y in info._texMonsters) {
							// Monster base ids are zero-padded to seven digits, so base id 123
							// gives mo_0000123_L.png.
							y.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Large/mo_{0:D7}_L.png", SimItemUtil.GetItemBaseId(iconInfo.monsterId));
						}
					}
				}

				// メニュー開放状態を設定
				var openCode = 0;
				switch(info._type) {
				case SimQuestType.Gacha:
					openCode = 7;
				    break;
				case SimQuestType.Event:
					openCode = 6;
				    break;
				case SimQuestType.Advent:
					openCode = 14;
				    break;
				}

				// Applied after the icon settings, so a locked button stays disabled even when an
				// icon entry exists. The first matching menu limit supplies the lock text.
				if (openCode != 0) {
					foreach (var open in SimParamManager.jsonHome.menuLimit) {
						if (openCode == open.menuId) {
							info._button.isEnable = false;
							info._goLock.SetActive(true);
							info._labelLock.text = DRAROTEC.SysTextData.GetText("mission_clear_open2", open.releaseMissionNo);
							break;
						}
					}
				}
			}
		}
		
		//------------------------------------------------------------------
		// ● バッジ
		//------------------------------------------------------------------
		public void SetEventQuestBadge(bool isNotice, bool isFlog)
		{
			foreach (var info in _buttonInfos) {
				if (info._type == SimQuestType.Event) {
					// Only the first event button is updated.
					info._badge.Setup(isNotice, isFlog);
					break;
				}
			}
		}
	}
}
