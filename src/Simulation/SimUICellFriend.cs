/*
 * Fills one list cell with a player's profile and 3D model, either from player data in one of the
 * CellType modes or from a quest room entry. Setup works from player data and uses the first
 * CommonInfo block. SetupRoom works from a room entry and uses the second block. Each path turns
 * on the roots for its own mode and resets the elements of the others. The array overloads keep
 * the array and mode so that WrapSetup can redraw the cell for another list index when the cell is
 * reused. FriendRequest writes a new friend state back into that stored array and updates the
 * friend buttons to match.
 */
using System;
using DRAROTEC;

namespace Simulation {
	public class SimUICellFriend : SimUICell {
		
		/// <summary>
		/// Two copies of this layout live in _commonInfo. Index 0 serves player setups and index 1
		/// serves room setups, and only the chosen copy's root stays active.
		/// </summary>
		[System.Serializable]
		private class CommonInfo {
			public UnityEngine.GameObject _goRoot;
			public UILabel _labelLevel;
			public UILabel _labelName;
			public UILabel _labelFriend;
			public UILabel _labelRealFriend;
			public UISprite _sprWeapon;
			public UISprite _sprFavorite;
			public SimUIHunterDegree _hunterDegree;
			public UILabel _labelTotalPower;
			public UILabel _labelPvpRanking;
			public UISprite _spritePvpRankPlate;
			public UISprite _spriteRoomGuildIcon;
			public UnityEngine.GameObject _goRoomGuildMember;
			public UnityEngine.GameObject _goBlackList;
			public SimUIButton _buttonRoomGuildInfo;
			public SimUIHunterRank _hunterRank;
		}

		/// <summary>
		/// WrapSetup treats Room as the room-data path and every other value as the player-data
		/// path.
		/// </summary>
		public enum CellType {
			FriendList,		//	フレンド
			Helper,			//	助っ人
			Room,			//	募集部屋
			Request,		//	フレンド承認
			GuildLodge,		//	集会所メンバー
			GvGRanking,		//	対戦メンバー
		}

		/// <summary>
		/// Set only by the array overload of Setup. WrapSetup indexes into it, and FriendRequest
		/// writes into it.
		/// </summary>
		private SimJsonPlayerData[] playerDatas_;
		/// <summary>
		/// Set only by the array overload of SetupRoom, for WrapSetup to index into.
		/// </summary>
		private SimJsonQuestRoomData[] roomDatas_;
		/// <summary>
		/// Decides which setup path WrapSetup re-runs.
		/// </summary>
		private CellType cellType_;
		/// <summary>
		/// Points at _commonInfo[0] or _commonInfo[1], whichever the last setup chose. It is null
		/// before any setup, so buttonRoomGuildInfo and favorite need a setup first.
		/// </summary>
		private CommonInfo commonInfo_;
		/// <summary>
		/// Both index 0 and index 1 are read, so this array needs at least two entries.
		/// </summary>
		[UnityEngine.SerializeField] private CommonInfo[] _commonInfo;
		[UnityEngine.SerializeField] private SimUIHunterModel _hunterModel;
		[UnityEngine.SerializeField] private UnityEngine.Camera _hunterCamera;
		[UnityEngine.SerializeField] private SimUIButton _button;
		
		//	プレイヤー情報
		[UnityEngine.SerializeField] UISprite		_sprFirstFace;		//	初対面アイコン
		[UnityEngine.SerializeField] UnityEngine.GameObject _goMessage;	//	一言メッセージ入ってるやつ
		[UnityEngine.SerializeField] UILabel[]		_labelMessage;		//	一言メッセージ
		
		//	プレイヤー情報：フレンド登録画面
		[UnityEngine.SerializeField] UnityEngine.GameObject _goFriendList;		//	フレンド登録画面関連のルート
		[UnityEngine.SerializeField] UILabel		_labelUserId;	//	ユーザーID
		[UnityEngine.SerializeField] UILabel		_labelLoginTime;//	最終ログイン時間
		[UnityEngine.SerializeField] UILabel		_labelUserIdTitle;	//	ユーザーID
		[UnityEngine.SerializeField] UILabel		_labelLoginTimeTitle;//	最終ログイン時間
		
		//	プレイヤー情報：助っ人
		[UnityEngine.SerializeField] UnityEngine.GameObject _goHelper;		//	助っ人関連のルート
		[UnityEngine.SerializeField] UILabel		_labelLimitTime;//	残り時間
		[UnityEngine.SerializeField] UILabel		_labelFp;		//	FP
	
		//	プレイヤー情報：募集部屋
		[UnityEngine.SerializeField] UnityEngine.GameObject _goHost;		//	募集部屋関連ルート
		[UnityEngine.SerializeField] UILabel[] _labelQuestName;	//	クエスト名
		[UnityEngine.SerializeField] UILabel		_labelNumMember;//	参加者数
		[UnityEngine.SerializeField] UILabel		_labelMaxMember;//	最大参加者数
		
		//	募集部屋タグ
		[UnityEngine.SerializeField] UnityEngine.GameObject _goTag;		//	募集部屋タグ表示用ルート
		[UnityEngine.SerializeField] UISprite		_sprTagColor;	//	タグ色
		[UnityEngine.SerializeField] UISprite		_sprTagLock;	//	鍵ついてるかどうか
		[UnityEngine.SerializeField] UILabel[]		_labelTagText;	//	タグの文字

		//	募集部屋：コメント
		[UnityEngine.SerializeField] UnityEngine.GameObject _goComment;	//	コメントのあるなし
		[UnityEngine.SerializeField] UILabel[] _labelComment;	//	コメント
		
		//	募集部屋：クエスト参加条件
		[UnityEngine.SerializeField] UILabel _labelQuestRequire;	//	クエスト参加条件
		
		//	募集部屋：局所ボード
		[UnityEngine.SerializeField] UnityEngine.GameObject _goAuto;		//	自動承認の場合に表示する
		[UnityEngine.SerializeField] UnityEngine.GameObject _goContinue;	//	引き受け限定
		
		//	フレンド申請中
		[UnityEngine.SerializeField] UnityEngine.GameObject _goRequest;	//	申請中関連ルート

		//	ボタン
		[UnityEngine.SerializeField] SimUIButton _buttonConfirm;
		[UnityEngine.SerializeField] SimUIButton _buttonCancel;
		[UnityEngine.SerializeField] SimUIButton _buttonPending;
		[UnityEngine.SerializeField] SimUIButton _buttonRequest;
		[UnityEngine.SerializeField] SimUIButton _buttonGuildConfirm;
		[UnityEngine.SerializeField] SimUIButton _buttonGuildCancel;
		
		//	申請中
		[UnityEngine.SerializeField] UILabel		_labelLastPlay; //	最終プレイ時刻

		[UnityEngine.SerializeField] UnityEngine.GameObject _goRec;		//	レックボード
		
		[UnityEngine.SerializeField] SimUIQuestLimitation _questLimitation;
		
		//	集会所メンバー
		[UnityEngine.SerializeField] UISprite _spriteGuildIcon;		//	集会所ランク
		[UnityEngine.SerializeField] UnityEngine.GameObject _goGuildMember;	//	所属メンバー
		
		//	集会所メンバー：ルート
		[UnityEngine.SerializeField] UnityEngine.GameObject _goGuildLodge;//	集会所へ
		
		//	集会所メンバーラベル
		[UnityEngine.SerializeField] UILabel		_labelGuildExp;		//	貢献度
		[UnityEngine.SerializeField] UILabel		_labelGuildLastPlay;//	最終参加日
		[UnityEngine.SerializeField] UILabel		_labelGuildPosition;//	役職名
		[UnityEngine.SerializeField] UILabel		_labelGuildRanking;//	総合貢献度ランキング

		//	段位バッチ
		[UnityEngine.SerializeField] UnityEngine.GameObject _goSilver;		//	シルバー
		[UnityEngine.SerializeField] UnityEngine.GameObject _goGold;		//	ゴールド
		
		//	ボタン
		[UnityEngine.SerializeField] SimUIButton _buttonGuildInfo;

		//	AIタイプ
		[UnityEngine.SerializeField] UISprite _spriteAiType;

		public SimUIHunterModel hunterModel { get { return _hunterModel; } }
		public UnityEngine.Camera hunterCamera { get { return _hunterCamera; } }
		public SimUIButton button { get { return _button; } }
		public SimUIButton buttonConfirm { get { return _buttonConfirm; } }
		public SimUIButton buttonCancel { get { return _buttonCancel; } }
		public SimUIButton buttonGuildInfo { get { return _buttonGuildInfo; } }
		/// <summary>
		/// Returns the button from whichever block the last setup selected.
		/// </summary>
		public SimUIButton buttonRoomGuildInfo { get { return commonInfo_._buttonRoomGuildInfo; } }
		//	お気に入り状態
		public bool favorite { set { commonInfo_._sprFavorite.gameObject.SetActive(value); } }

		//	初対面状態
		public bool firstFace { set { _sprFirstFace.gameObject.SetActive(value); } }

		//	一言メッセージ表示するかどうか
		public bool showMessage { get; set; }
		//	フレンド申請状態の変更
		public void FriendRequest(int listIndex, bool request) {
			// The entry is written only when a player array was stored. true stores RequestCancel
			// and false stores Request, as the enum value cast to int.
			if (playerDatas_ != null) {
				playerDatas_[listIndex].friend = request ? (int)(SimFriendOfferedButton.RequestCancel) : (int)(SimFriendOfferedButton.Request);
			}
			// The buttons update even when no array was stored.
			FriendButton(request ? SimFriendOfferedButton.RequestCancel : SimFriendOfferedButton.Request);
		}
		
		//	フレンドボタンの表示状態変更
		public void FriendButton(SimFriendOfferedButton type) {
			// A type equal to one of these six shows only its own button. Any other value hides
			// all six.
			_buttonRequest.gameObject.SetActive(type == SimFriendOfferedButton.Request);
			_buttonConfirm.gameObject.SetActive(type == SimFriendOfferedButton.Confirm);
			_buttonPending.gameObject.SetActive(type == SimFriendOfferedButton.Pending);
			_buttonCancel.gameObject.SetActive(type == SimFriendOfferedButton.RequestCancel);
			_buttonGuildConfirm.gameObject.SetActive(type == SimFriendOfferedButton.Accept);
			_buttonGuildCancel.gameObject.SetActive(type == SimFriendOfferedButton.Cancel);
			
			// Pending dims its button and disables the cell's main button collider. Any other type
			// turns that collider back on.
			_buttonPending.isDim	= (type == SimFriendOfferedButton.Pending);
			_button.disableCollider = (type == SimFriendOfferedButton.Pending);
		}

		//	プレイヤーデータのセットアップ
		public void Setup(SimJsonPlayerData[] playerDatas, int cellNo, int listIndex, CellType cellType) {
			// The array is kept for WrapSetup and FriendRequest, and listIndex must be a valid
			// index into it.
			playerDatas_ = playerDatas;
			cellType_ = cellType;
			this.listIndex = listIndex;
			this.Setup(playerDatas[listIndex], cellNo, listIndex, cellType);
		}
		
		//	プレイヤーデータのセットアップ
		public void Setup(SimJsonPlayerData playerData, int cellNo, int listIndex, CellType cellType) {
			{
				// Switches a cell that was last used for a room back to the first block and hides
				// the second.
				commonInfo_ = _commonInfo[0];
				_commonInfo[0]._goRoot.SetActive(true);
				_commonInfo[1]._goRoot.SetActive(false);
			}
			
			// Set here as well because this overload can be called directly, without the array
			// overload.
			cellType_ = cellType;
			this.listIndex = listIndex;

			//	共通情報設定
			commonInfo_._labelLevel.text		= playerData.level.ToString();
			// The degree element is optional in the layout, so it is skipped when unassigned.
			if (commonInfo_._hunterDegree != null) { commonInfo_._hunterDegree.Setup(playerData.degreeData); }
			
			commonInfo_._labelName.text			= playerData.name;
			
			commonInfo_._labelTotalPower.text	= playerData.hunter.totalPower.ToString();
			// A ranking of 0 or below shows the no-rank text. A ranking of 5, for example, formats
			// "pvp_ranking_rank" with 5.
			commonInfo_._labelPvpRanking.text	= playerData.pvpRanking > 0 ? SysTextData.GetText("pvp_ranking_rank", playerData.pvpRanking) : SysTextData.GetText("pvp_no_rank");
			// The plate sprite name is built from the zone number, so zone 3 gives
			// "slc_ranking_frame_3".
			commonInfo_._spritePvpRankPlate.spriteName = "slc_ranking_frame_" + playerData.pvpRankingZone.ToString();
			
			SimJsonGearBaseData gearBaseData	= SimBaseDataUtil.GetBaseData(playerData.hunter.weapon);
			commonInfo_._sprWeapon.spriteName	= SimIconUtil.GetEquipIconName(gearBaseData);

			//	3Dモデル
			_hunterModel.Setup(playerData, SimHunterUtil.GetCullingLayerName(cellNo), false);
			// The layer name comes from cellNo, and the camera's mask is read from the model after
			// the model's Setup, so this line must follow it.
			_hunterCamera.cullingMask			= _hunterModel.layerMask;

			//	フレンド登録画面だけ
			_goFriendList.SetActive( (cellType == CellType.FriendList) || (cellType == CellType.GvGRanking));

			//	助っ人だけ
			_goHelper.SetActive(cellType == CellType.Helper);

			//	募集部屋だけ
			_goHost.SetActive(cellType == CellType.Room);
			// Room mode shows these roots, but this path leaves their contents unset (see the Room
			// case below).
			_goTag.SetActive(cellType == CellType.Room);
			
			//	申請中だけ
			_goRequest.SetActive(cellType == CellType.Request);
			
			//	集会所メンバーだけ
			_goGuildLodge.SetActive(cellType == CellType.GuildLodge);
			
			//	募集部屋限定
			_goRec.SetActive(false);
			// These are reset because a reused cell may still show them from an earlier SetupRoom.
			_goComment.SetActive(false);
			_goAuto.SetActive(false);
			_goContinue.SetActive(false);

			//	段位バッチ
			_goSilver.SetActive(false);
			_goGold.SetActive(false);
			
			//	クエスト参加資格
			_labelQuestRequire.text				= string.Empty;
			
			//	共通で毎回切る物
			_sprFirstFace.gameObject.SetActive(false);
			
			//	フレンドマーク
			commonInfo_._labelFriend.gameObject.SetActive(playerData.friend == 1);
			// A friend value of 1 and a value of 2 show different labels, and any other value
			// hides both.
			commonInfo_._labelRealFriend.gameObject.SetActive(playerData.friend == 2);
			
			//	お気に入り
			commonInfo_._sprFavorite.gameObject.SetActive(playerData.favorite);
			
			//	ランク
			commonInfo_._hunterRank.Setup(playerData.rank);
			// Clears any limitation left by an earlier SetupRoom.
			_questLimitation.Clear();

			//	集会所ランク
			_spriteGuildIcon.enabled = false;
			_buttonGuildInfo.isDisplay = false;
			// Only guildStatus 2 shows the guild icon and info button. The button is enabled only
			// while nextTutorialId is 0.
			if (playerData.guildStatus == 2) {
				_spriteGuildIcon.enabled = true;
				_spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(playerData.guildLv);
				_buttonGuildInfo.isDisplay = true;
				_buttonGuildInfo.isEnable = (SimParamManager.jsonLoginData.nextTutorialId == 0);
			}

			_goGuildMember.SetActive(playerData.isGuildMember);

			//	募集部屋のみで使う情報
			commonInfo_._spriteRoomGuildIcon.enabled = false;
			commonInfo_._buttonRoomGuildInfo.isDisplay = false;
			// Same check as above, applied to the room block's guild icon and button.
			if (playerData.guildStatus == 2) {
				commonInfo_._spriteRoomGuildIcon.enabled = true;
				commonInfo_._spriteRoomGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(playerData.guildLv);
				commonInfo_._buttonRoomGuildInfo.isDisplay = true;
				commonInfo_._buttonRoomGuildInfo.isEnable = (SimParamManager.jsonLoginData.nextTutorialId == 0);
			}

			// In GuildLodge mode the room block's member mark stays hidden even for members.
			commonInfo_._goRoomGuildMember.SetActive(playerData.isGuildMember && (cellType != CellType.GuildLodge));
			
			// npcAiType 1 maps to _01 and 2 to _02. A value of 0, or any value not listed, falls
			// through to _03.
			switch (playerData.hunter.npcAiType) {
				// 汎用
				default:
				case 0: _spriteAiType.spriteName = "spr_icon_ai_type_03"; break;
				// 守備
				case 1: _spriteAiType.spriteName = "spr_icon_ai_type_01"; break;
				// 攻撃
				case 2: _spriteAiType.spriteName = "spr_icon_ai_type_02"; break;
			}
			
			{
				//	一言メッセージ
				string strMessage = playerData.message;
				// A null or empty message hides the root, but the labels are still given the text.
				_goMessage.SetActive(strMessage.IsNullOrEmpty() == false);
				_labelMessage.ForEach(p => p.text = strMessage);
			}
			
			//	タイプごとでセットしなければならない物
			switch (cellType) {
				// The title labels are not touched in this mode.
				case CellType.FriendList: {			//	フレンド登録画面：ユーザーIDとログイン日付
					_labelUserId.text				= playerData.friendcode;
					_labelLoginTime.text			= playerData.loginTime;
					break;
				}			
				case CellType.GvGRanking:	{			//	対戦ランキング：順位とポイント
					// GvGRanking reuses the FriendList labels, since that root is shown for both
					// modes, and fills them with ranking and score text and their titles.
					_labelUserId.text				= SysTextData.GetText("guild_gvg_ranking_rank", playerData.gvgRanking);
					_labelLoginTime.text			= SysTextData.GetText("guild_gvg_ranking_point", playerData.gvgScore);
					_labelUserIdTitle.text			= SysTextData.GetText("guild_gvg_ranking_rank_title");
					_labelLoginTimeTitle.text		= SysTextData.GetText("guild_gvg_ranking_point_title");
					break;
				}			
				case CellType.Helper: {			//	助っ人画面：制限時間とFPかな
					_labelLimitTime.text			= playerData.limitTime;
					_labelFp.text					= playerData.fp;
					break;
				}
				// Room cells drawn through this path get no room-specific fields.
				case CellType.Room: {			//	募集部屋：初期化が手抜きなので特別に何もセットしておりません
					break;
				}
				case CellType.Request: {			//	申請中
					// The first-meeting icon is shown only when firstface is 1.
					_sprFirstFace.gameObject.SetActive(playerData.firstface == 1);
					_labelLastPlay.text				= playerData.loginTime;
					// Every friend button's collider is disabled in this mode, and no other step
					// in Setup turns them back on.
					_buttonRequest.disableCollider  = true;
					_buttonConfirm.disableCollider  = true;
					_buttonPending.disableCollider  = true;
					_buttonCancel.disableCollider	= true;
					_buttonGuildCancel.disableCollider = true;
					_buttonGuildConfirm.disableCollider = true;
					break;
				}
				case CellType.GuildLodge: {		//	集会所参加者

					_labelGuildExp.text				= playerData.guildExp.ToString();
					_labelGuildLastPlay.text		= playerData.loginTime;
					// The position text comes from the guild position value, not from the raw
					// number.
					_labelGuildPosition.text		= SimGuildUtil.GetPosition(playerData.guildPosition);
					_labelGuildRanking.text 		= SysTextData.GetText("friend_guild_ranking_unit", playerData.guildRanking);
					break;
				}
			}
			
			
			//	ブラックリストかどうか
			if (SimParamManager.jsonBlackList != null) {
				// The blacklist mark shows when any entry's userId matches this player. A missing
				// list hides the mark.
				commonInfo_._goBlackList.SetActive(SysArrayExtension.Find(SimParamManager.jsonBlackList.black_list, p => { return p.userId == playerData.userId; }) != null);
			} else {
				commonInfo_._goBlackList.SetActive(false);
			}
		}

		//	RoomのみはListを直接受け取らないので、個別Set
		public void SetupRoom(SimJsonQuestRoomData[] roomDatas, int cellNo, int listIndex) {
			// cellType_ is fixed to Room so that WrapSetup later calls SetupRoom with this array.
			roomDatas_ = roomDatas;
			cellType_ = CellType.Room;
			this.listIndex = listIndex;
			this.SetupRoom(roomDatas[listIndex], cellNo, listIndex);
		}

		//	募集部屋用のSetup関数
		public void SetupRoom(SimJsonQuestRoomData roomData, int cellNo, int listIndex) {
			// Switches to the second block and hides the first, the reverse of Setup.
			commonInfo_ = _commonInfo[1];
			_commonInfo[0]._goRoot.SetActive(false);
			_commonInfo[1]._goRoot.SetActive(true);
			
			cellType_ = CellType.Room;
			this.listIndex = listIndex;

			//	共通情報設定
			commonInfo_._labelLevel.text		= roomData.player.level.ToString();
			if (commonInfo_._hunterDegree != null) { commonInfo_._hunterDegree.Setup(roomData.player.degreeData); }
			
			commonInfo_._labelName.text			= roomData.player.name;
			
			commonInfo_._labelTotalPower.text	= roomData.player.hunter.totalPower.ToString();
			// Here the gear is looked up by the weapon's id, while Setup passes the weapon object
			// itself.
			commonInfo_._sprWeapon.spriteName	= SimIconUtil.GetEquipIconName(SimBaseDataUtil.GetGearBaseData(roomData.player.hunter.weapon.id));

			commonInfo_._labelPvpRanking.text	= roomData.player.pvpRanking > 0 ? SysTextData.GetText("pvp_ranking_rank", roomData.player.pvpRanking) : SysTextData.GetText("pvp_no_rank");
			commonInfo_._spritePvpRankPlate.spriteName	= "slc_ranking_frame_" + roomData.player.pvpRankingZone.ToString();

			//	3Dモデル
			_hunterModel.Setup(roomData.player, SimHunterUtil.GetCullingLayerName(cellNo), false);
			_hunterCamera.cullingMask			= _hunterModel.layerMask;

			//	フレンド登録画面だけ
			_goFriendList.SetActive(false);

			//	助っ人だけ
			_goHelper.SetActive(false);

			//	募集部屋だけ
			_goHost.SetActive(true);
			_goTag.SetActive(true);
			
			//	申請中だけ
			_goRequest.SetActive(false);
			
			//	集会所メンバーだけ
			_goGuildLodge.SetActive(false);
			
			//	共通で毎回切る物
			_goMessage.SetActive(false);

			//	募集部屋限定
			_goRec.SetActive(roomData.rec != 0);
			// The auto root shows only when auto is 0. Any nonzero value hides it.
			_goAuto.SetActive(roomData.auto == 0);
			_goContinue.SetActive(roomData.continueLimit == 1);

			//	段位パッジ
			_goSilver.SetActive(roomData.superMulti == 1);
			// superMulti 1 shows silver and 2 shows gold. Any other value shows neither.
			_goGold.SetActive(roomData.superMulti == 2);

			// A null or empty comment hides the comment root and leaves the labels as they were.
			if (roomData.comment.IsNullOrEmpty()) {
				_goComment.SetActive(false);
			} else {
				_goComment.SetActive(true);
				_labelComment.ForEach(p => p.text = roomData.comment);
			}
			
			//	クエスト参加資格
			SimJsonRequirementBaseData requirementBaseData = SysArrayExtension.Find(SimParamManager.jsonGameBaseData.requirementBase, p => { return p.id == roomData.requirement; });
			// When the room's requirement id has no entry, requirement id 1 is used instead.
			if (requirementBaseData == null) { requirementBaseData = SysArrayExtension.Find(SimParamManager.jsonGameBaseData.requirementBase, p => { return p.id == 1; }); }
			_labelQuestRequire.text				= requirementBaseData.name;
			// The kick flag picks which of the two colours the text uses.
			_labelQuestRequire.color			= requirementBaseData.kick ? SimQuestRequirement.colorKick : SimQuestRequirement.colorNormal;
			
			//	初対面状態
			_sprFirstFace.gameObject.SetActive(false);
			
			//	フレンドマーク
			commonInfo_._labelFriend.gameObject.SetActive(roomData.player.friend == 1);
			commonInfo_._labelRealFriend.gameObject.SetActive(roomData.player.friend == 2);
			
			//	お気に入り
			commonInfo_._sprFavorite.gameObject.SetActive(roomData.player.favorite);
			
			//	ランク
			commonInfo_._hunterRank.Setup(roomData.player.rank);
			
			// If the quest is not found, every title label is set to empty.
			SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData(roomData.questId);
			foreach (UILabel label in _labelQuestName) {	//	クエスト名
				label.text						= (questBaseData != null) ? SimQuestUtil.GetQuestTitleOneLine(questBaseData) : string.Empty;
			}
			

			// Both member labels are optional. The maximum is always the fixed text "4".
			if (_labelNumMember != null) { _labelNumMember.text = roomData.joinNum.ToString(); }
			if (_labelMaxMember != null) { _labelMaxMember.text = "4"; }	//	マルチだから4人でいいよね

			//	部屋パスワードが引っかかってるかどうか
			_sprTagLock.gameObject.SetActive(roomData.isPassword);

			// Replaces the Clear that Setup applies with this room's qualification data.
			_questLimitation.Setup(roomData.QuestQualifyData);

			//	部屋集会所ランク
			commonInfo_._spriteRoomGuildIcon.enabled = false;
			commonInfo_._buttonRoomGuildInfo.isDisplay = false;
			// Shown only when guildStatus is 2, and enabled only while nextTutorialId is 0, as in
			// Setup.
			if (roomData.player.guildStatus == 2) {
				commonInfo_._spriteRoomGuildIcon.enabled = true;
				commonInfo_._spriteRoomGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(roomData.player.guildLv);
				commonInfo_._buttonRoomGuildInfo.isDisplay = true;
				commonInfo_._buttonRoomGuildInfo.isEnable = (SimParamManager.jsonLoginData.nextTutorialId == 0);
			}
			// Unlike Setup, this shows the mark for any guild member, whatever the mode.
			commonInfo_._goRoomGuildMember.SetActive(roomData.player.isGuildMember);

			//	タグ
			//		クエストタイプをポチポチする
			SimJsonQuestCategoryBaseData questCategoryBaseData = SysArrayExtension.Find(SimParamManager.jsonGameBaseData.questCategoryBase, p => { return p.questType == roomData.questType && p.eventType == roomData.eventType; });
			// The category must match both questType and eventType. With no match, the tag text
			// and colour keep their previous values.
			if (questCategoryBaseData != null) {
				string strTag = questCategoryBaseData.shortName;
				_labelTagText[0].text = _labelTagText[1].text = strTag;
				// The first three colour entries become red, green and blue with full alpha, each
				// cast to byte. For example, 200, 100 and 50 give Color32(200, 100, 50, 255).
				if (questCategoryBaseData.color.Length >= 3) {
					_sprTagColor.color = new UnityEngine.Color32((byte)questCategoryBaseData.color[0ul], (byte)questCategoryBaseData.color[1ul], (byte)questCategoryBaseData.color[2ul], 255);
				} else {		//	念のため
					// With fewer than three entries the tag falls back to white.
					_sprTagColor.color = UnityEngine.Color.white;
				}
			}
				
			//	ブラックリストかどうか
			if (SimParamManager.jsonBlackList != null) {
				// The match here uses the room's userId, not the player's.
				commonInfo_._goBlackList.SetActive(SysArrayExtension.Find(SimParamManager.jsonBlackList.black_list, p => { return p.userId == roomData.userId; }) != null);
			} else {
				commonInfo_._goBlackList.SetActive(false);
			}

			// Same mapping as in Setup: 1 gives _01, 2 gives _02, and 0 or any other value gives
			// _03.
			switch (roomData.player.hunter.npcAiType) {
				// 汎用
				default:
				case 0: _spriteAiType.spriteName = "spr_icon_ai_type_03"; break;
				// 守備
				case 1: _spriteAiType.spriteName = "spr_icon_ai_type_01"; break;
				// 攻撃
				case 2: _spriteAiType.spriteName = "spr_icon_ai_type_02"; break;
			}
		}

		/// <summary>
		/// Redraws the cell for a new listIndex from the array stored by the matching array
		/// overload, so one of those overloads must run first.
		/// </summary>
		public override void WrapSetup(int cellNo, int listIndex) {
			base.WrapSetup(cellNo, listIndex);
			if (cellType_ == CellType.Room) {
				SetupRoom(roomDatas_[listIndex], cellNo, listIndex);
			} else {
				Setup(playerDatas_[listIndex], cellNo, listIndex, cellType_);
			}
		}
	}
}
