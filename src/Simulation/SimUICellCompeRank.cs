/*
 * Fills one ranking row from a SimJsonCompeRankPlayerData: level, title name, name, total power,
 * points, weapon icon, a hunter model, friend and favorite marks, hunter rank and a placement
 * badge. The array overload of Setup stores the list, so WrapSetup can later refill the same cell
 * for another listIndex. The single-entry overload does the drawing and is shared by both.
 */
namespace Simulation
{
	public class SimUICellCompeRank : SimUICell
	{
		/// <summary>
		/// Assigned by the array Setup and indexed by WrapSetup, so it must be set before any
		/// WrapSetup call.
		/// </summary>
		private SimJsonCompeRankPlayerData[] playerDatas_;

		[UnityEngine.SerializeField] private UILabel				_labelLevel;
		[UnityEngine.SerializeField] private UILabel				_labelDegree;
		[UnityEngine.SerializeField] private UILabel				_labelName;
		[UnityEngine.SerializeField] private UILabel				_labelTotalPower;
		[UnityEngine.SerializeField] private UISprite				_sprWeapon			= null;
		[UnityEngine.SerializeField] private SimUIHunterModel		_hunterModel		= null;
		[UnityEngine.SerializeField] private UnityEngine.Camera		_hunterCamera;
		[UnityEngine.SerializeField] private SimUIButton			_button				= null;
		[UnityEngine.SerializeField] private UILabel				_labelFriend		= null;		// フレンド
		[UnityEngine.SerializeField] private UILabel				_labelRealFriend	= null;		// リアルフレンド
		[UnityEngine.SerializeField] private UISprite				_sprFavorite		= null;		// お気に入りハンター
		[UnityEngine.SerializeField] private UILabel				_labelPoint;
		[UnityEngine.SerializeField] private UILabel				_hunterRankShortLabel;
		[UnityEngine.SerializeField] private UISprite				_rankSprite;
		[UnityEngine.SerializeField] private UnityEngine.GameObject	_goResultRanking;
		[UnityEngine.SerializeField] private UILabel				_resultRankingLabel;
		[UnityEngine.SerializeField] private UISprite				_resultRankingSprite;

		public SimUIHunterModel hunterModel { get { return _hunterModel; } }
		public UnityEngine.Camera hunterCamera { get { return _hunterCamera; } }
		public SimUIButton button			{ get { return _button; } }
		/// <summary>
		/// Write-only toggle for the favorite mark, which Setup also sets from playerData.favorite.
		/// </summary>
		public bool favorite {
			set { _sprFavorite.gameObject.SetActive( value ); }
		}

		override public void WrapSetup( int cellNo, int listIndex )
		{
			base.WrapSetup( cellNo, listIndex );
			// listIndex must fall within playerDatas_.
			Setup( playerDatas_[ listIndex ], cellNo, listIndex );
		}

		public void Setup(SimJsonCompeRankPlayerData[] playerDatas, int cellNo, int listIndex)
		{
			playerDatas_ = playerDatas;
			this.listIndex = listIndex;
			Setup(playerDatas[ listIndex ], cellNo, listIndex);
		}

		public void Setup(SimJsonCompeRankPlayerData playerData, int cellNo, int listIndex)
		{
			this.listIndex = listIndex;
			
			_labelLevel.text		= playerData.level.ToString();
			_labelDegree.text		= playerData.degreeData.name;
			_labelName.text			= playerData.name;
			_labelTotalPower.text	= playerData.totalPower.ToString();
			_labelPoint.text		= DRAROTEC.SysTextData.GetText("compe_point", playerData.point.ToString());

			SimJsonGearBaseData weaponGearData = SimParamManager.jsonGameBaseData.GetGearBaseData( playerData.weaponGearId );
			_sprWeapon.spriteName = SimIconUtil.GetEquipIconName( weaponGearData );
			// The culling layer comes from cellNo, and the camera mask below is copied from the
			// model so the camera renders this cell's layer.
			_hunterModel.Setup( playerData.weaponGearId, playerData.headGearId, playerData.armGearId, playerData.bodyGearId, playerData.gender, playerData.face, SimHunterUtil.GetCullingLayerName(cellNo) );
			_hunterCamera.cullingMask = _hunterModel.layerMask;

			// A friend value of 1 shows the friend label and 2 shows the real-friend label; any
			// other value hides both.
			_labelFriend.gameObject.SetActive( playerData.friend == 1 );			// フレンド
			_labelRealFriend.gameObject.SetActive( playerData.friend == 2 );		// リアルフレンド
			_sprFavorite.gameObject.SetActive( playerData.favorite );				// お気に入りハンター

			// hunterRankId is 1-based and must be at least 1: id 1 reads hunterRank[0].
			_hunterRankShortLabel.text = SimParamManager.jsonGameBaseData.hunterRank[playerData.hunterRankId - 1 ].shortName;
			// The sprite name is the fixed prefix followed by the rank's layer value.
			_rankSprite.spriteName = "spr_icon_hr_0" + SimParamManager.jsonGameBaseData.hunterRank[playerData.hunterRankId - 1 ].layer;
			
			// An order of 0 hides the placement badge. Orders 1 to 3 pick spr_rank_back_1 to
			// spr_rank_back_3, and any other order, such as 7, uses spr_rank_back_other.
			if(playerData.order != 0) {
				_goResultRanking.SetActive(true);
				_resultRankingLabel.text = playerData.order.ToString();
				switch(playerData.order) {
				case 1:
				case 2:
				case 3:
					_resultRankingSprite.spriteName = "spr_rank_back_" + playerData.order;
					break;
				default:
					_resultRankingSprite.spriteName = "spr_rank_back_other";
					break;
				}
			}
			else {
				_goResultRanking.SetActive(false);
			}
		}
	}
}
