/*
 * Drives the material section of an alchemy screen, made of up to six slots whose objects,
 * buttons, icon roots and labels come from serialized arrays indexed by slot. Setup and ReSetup
 * fill the labels: each hides all slots, colors the gold cost against the player's gold, then for
 * each recipe with a nonzero count counts owned copies. That count comes from PossessionNum for
 * exact item ids or PossesionNoIdNum for filter fields, and the slot turns red with its button
 * disabled when the limit count falls short. SetupIcon builds one icon per slot.
 * MaterialButtonDisplay and MaterialGearIconReSetup later refresh buttons and gear icons from the
 * selection counts in SimParamManager.evolutionParameter, and the latter relies on SetupIcon
 * having created the icon arrays.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIAlchemyMaterial : MonoBehaviour 	{
		/// <summary>
		/// Sizes the icon arrays and the hide loops; recipeData is indexed with the same slot
		/// number, so it is expected to hold at most six entries.
		/// </summary>
		private const int MATERIAL_MAX = 6;

		/// <summary>
		/// One entry per slot; only the array matching a slot's item type gets an icon, and the
		/// other arrays keep null at that index.
		/// </summary>
		private SimUISoulIcon[]	_soulIcon;
		private SimUIGearIcon[]	_gearIcon;
		private SimUIOrbIcon[]	_orbIcon;
		private SimUIRecipeIcon[]	_recipeIcon;
		private SimUIItemIcon[]	_itemIcon;

		/// <summary>
		/// All serialized arrays are indexed by slot number and must each have at least
		/// MATERIAL_MAX entries.
		/// </summary>
		[SerializeField]	private GameObject[]		_materialObject;
		[SerializeField]	private SimUIButton[]		_materialButton;
		[SerializeField]	private Transform[]			_gearIconRoot;
		[SerializeField]	private Transform[]			_soulIconRoot;
		[SerializeField]	private UILabel				_needGoldLabel;
		[SerializeField]	private UILabel[]			_needNumLabel;
		[SerializeField]	private UILabel[]			_possessionLabel;
		[SerializeField]	private UILabel[]			_possessionNumLabel;
		[SerializeField]	private UILabel[]			_itemNameLabel;
		[SerializeField]	private UILabel[]			_gearCommentLabel;
		
		public SimUIButton[] materialButton
		{
			get
			{
				return _materialButton;
			}
		}

		public SimUIGearIcon[] materialGearIcon
		{
			get
			{
				return _gearIcon;
			}
		}
		//--------------------------
		// オブジェクトセットアップ関数
		//--------------------------
		public void Setup( SimJsonAlchemyData alchemyData )
		{
			// Hides every slot first, so slots with num 0 or beyond recipeData stay hidden; only
			// counted slots are turned back on below.
			for( int i = 0 ; i < MATERIAL_MAX ; i++ )
			{
				_materialObject[i].SetActive( false );
			}
			
			// (R)ゴールド必要数のセット
			if( alchemyData.gold <= SimParamManager.jsonHome.userParam.gold )
			{
				// Gold exactly equal to the cost still counts as enough and stays white.
				_needGoldLabel.color	= Color.white;
			}
			else
			{
				_needGoldLabel.color	= Color.red;
			}
			_needGoldLabel.text = alchemyData.gold.ToString();
			// Both counters add up over every item id of one slot and are reset at the end of each
			// iteration.
			int	posession		= 0;
			int	posessionLimit	= 0;
			for( int i = 0 ; i < alchemyData.recipeData.Length ; i++ )
			{
				// (R)スロット１つ分の素材データ
				SimJsonAlchemyRecipeData recipe = alchemyData.recipeData[i];
				
				// (R)素材が一つも無いならスキップ
				if( recipe.num == 0 )
				{
					continue;
				}
				// Example: ids {A, B}, owning two A gears with exceedLimit 1 each and one B gear
				// with exceedLimit 0, gives posession 3 and posessionLimit (1+1)+(1+1)+(1+0) = 5.
				if( recipe.itemId.Length > 0 )
				{
					// (R)素材に特定IDの武器の指定があるパターン( 3～6個目に適用 )
					foreach( int itemId in recipe.itemId )
					{
						// (R)所持武器数を加算
						// (R)武器種イコール武器IDではないこのステートメントでは使えない
						posession		+= PossessionNum( itemId , false , 1 );
						// (R)超過数を加算 現最大値（+超過数最大）を取得する場合
						posessionLimit	+= PossessionNum( itemId , true , 1 );
					}
				}
				else
				{
					// (R)素材に特定IDの指定が無いパターン( 1～2個目に適用 )
					// (R)所持武器数を加算
					posession		+= PossesionNoIdNum( recipe , false );
					// (R)超過数を加算 現最大値（+超過数最大）を取得する場合
					posessionLimit	+= PossesionNoIdNum( recipe , true );
				}
				// (R)素材スロットの表示切り替えを有効化
				_itemNameLabel[i].text = recipe.name;
				// (R)素材ラベルを有効化
				_materialObject[i].SetActive( true );

				// The need label shows the count for a single craft.
				_needNumLabel[i].text = recipe.num.ToString();
				// (R)素材所持数／素材名称の表示切り替え
				if( posessionLimit >= recipe.num )
				{
					_possessionLabel[i].color		= Color.white;
					_possessionNumLabel[i].color	= Color.white;
					_gearCommentLabel[i].color		= Color.white;
					_gearCommentLabel[i].text		= SysTextData.GetText( "equip_material_select" );
				}
				else
				{
					// Only this branch touches isEnable; the white branch leaves the button's
					// current state as it is.
					_possessionLabel[i].color		= Color.red;
					_possessionNumLabel[i].color	= Color.red;
					_gearCommentLabel[i].color		= Color.red;
					_gearCommentLabel[i].text		= SysTextData.GetText( "equip_material_none" );
					_materialButton[i].isEnable		= false;
				}
				// The number shown excludes exceedLimit, while the color above is decided by the
				// limit count.
				_possessionNumLabel[i].text = posession.ToString();
				posession			= 0;
				posessionLimit		= 0;
			}// (R)for i end;
		}
		//--------------------------
		// 素材アイコン生成
		//--------------------------
		public void SetupIcon( SimJsonAlchemyData alchemyData )
		{
			// Fresh arrays are allocated on every call, replacing any earlier references.
			_soulIcon	= new SimUISoulIcon[MATERIAL_MAX];
			_gearIcon	= new SimUIGearIcon[MATERIAL_MAX];
			_orbIcon	= new SimUIOrbIcon[MATERIAL_MAX];
			_recipeIcon	= new SimUIRecipeIcon[MATERIAL_MAX];
			_itemIcon	= new SimUIItemIcon[MATERIAL_MAX];

			// (R)素材すべてのアイコンを生成する
			for( int i = 0 ; i < alchemyData.recipeData.Length ; i++ )
			{
				// (R)数が0ならスキップ
				if( alchemyData.recipeData[i].num == 0 )
				{
					continue;
				}

				// Zero ids or two or more ids get a placeholder gear icon that the player fills by
				// selecting gear; exactly one id gets a real icon for that item's type.
				if( alchemyData.recipeData[i].itemId.Length >= 2 || alchemyData.recipeData[i].itemId.Length == 0 )
				{
					// (R)アイテムIDが複数存在、もしくはアイテムID指定なしの場合
					_gearIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ),
						_gearIconRoot[i] ).GetComponent<SimUIGearIcon>();

					// (R)アイテムを選択前のアイコンとしてセットアップ
					_gearIcon[i].SetupSecret();
					_gearIcon[i].SetSecretPush();
					// (R)アイテム素材ボタンを生成
					_materialButton[ i ].gameObject.SetActive( true );
				}
				else
				{
					// (R)ちゃんとしたアイテムが指定されている場合
					_materialButton[ i ].gameObject.SetActive( false );
					// The button was hidden just above; only the Gear case turns it back on, and
					// item types not listed here get no icon at all.
					switch( SimItemUtil.GetItemType( alchemyData.recipeData[i].itemId[0] ) )
					{
						case SimItemType.Gear:
						{
							_gearIcon[i] = SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ),
								_gearIconRoot[i] ).GetComponent<SimUIGearIcon>();

							// (R)武器とした
							_gearIcon[i].Setup( alchemyData.recipeData[i].itemId[0], false, 1 );
							// (R)アイテム素材ボタンを生成
							_materialButton[ i ].gameObject.SetActive( true );
							break;
						}
						case SimItemType.Soul:
						{
							_soulIcon[i] = SysGameObjectExtension.InstantiateAsChild(
							SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab" ),
							_gearIconRoot[i] ).GetComponent<SimUISoulIcon>();
							_soulIcon[i].Setup( alchemyData.recipeData[i].itemId[0] );
							// (R)アイテム素材ボタンを生成
							_materialButton[ i ].gameObject.SetActive( false );
							break;
						}
						case SimItemType.Orb:
						{
							_orbIcon[i] = SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ),
								_gearIconRoot[i] ).GetComponent<SimUIOrbIcon>();

							_orbIcon[i].Setup( alchemyData.recipeData[i].itemId[0] , 1 , true );
							// (R)アイテム素材ボタンを生成
							_materialButton[ i ].gameObject.SetActive( false );
							break;
						}
						// Recipe and Item slots keep the button hidden from the line above.
						case SimItemType.Recipe:
						{
							_recipeIcon[i] = SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIRecipeIcon.prefab" ),
								_gearIconRoot[i] ).GetComponent<SimUIRecipeIcon>();
							_recipeIcon[i].Setup( alchemyData.recipeData[i].itemId[0] );
							break;
						}
						case SimItemType.Item:
						{
							_itemIcon[i] = SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab" ),
								_gearIconRoot[i] ).GetComponent<SimUIItemIcon>();
							_itemIcon[i].Setup( alchemyData.recipeData[i].itemId[0] , -1 );
							break;
						}
					}
				}// (R)check itemType end
			}// (R)アイコン生成 for i end;
		}
		//--------------------------
		// 素材所持数取得
		//--------------------------
		private int PossessionNum( int itemId , bool isLimit = false , int level = 1 )
		{
			// Returns 0 when equipment data has not been loaded.
			if( SimParamManager.jsonEquipDatas == null )
			{
				return 0;
			}
			
			int	retNum		= 0;
			// isLimit only matters for Gear, and level only for Orb; an item type with no case
			// returns 0.
			switch( SimItemUtil.GetItemType( itemId ) )
			{
				// (R)アイテムが武器だった場合
				case SimItemType.Gear:
				{
					// Each owned copy counts once, and with isLimit each copy also adds its own
					// exceedLimit.
					foreach( SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear )
					{
						if( gear.id == itemId )
						{
							// (R)所持武器数を加算
							retNum++;
							if( isLimit )
							{
								// (R)超過数を加算 超過可能限界数量を取得する場合
								retNum += gear.exceedLimit ;
							}
						}
					}
					break;
				}
				// (R)アイテムが魂晶だった場合
				case SimItemType.Soul:
				{
					// Assigns rather than adds, so if several entries match, the last one's num is
					// returned.
					foreach( SimJsonSoulData soul in SimParamManager.jsonEquipDatas.soul )
					{
						if( soul.id == itemId )
						{
							// (R)所持魂晶数を取得
							retNum	= soul.num ;
						}
					}
					break;
				}
				// (R)アイテムが宝玉だった場合
				case SimItemType.Orb:
				{
					// (R)未装備宝玉の所持数を取得
					retNum	= SimItemUtil.GetNoneEquipPossession( itemId, level ) ;
					break;
				}
				// (R)アイテムが宝玉のレシピだった場合
				case SimItemType.Recipe:
				{
					// (R)宝玉のレシピの所持数を取得
					foreach( SimJsonOrbRecipeData	recipe in SimParamManager.jsonEquipDatas.orbRecipe )
					{
						if( recipe.receiptId == itemId)
						{
							// (R)所持アイテム数を取得
							retNum = recipe.num ;
						}
					}
					break;
				}
				// (R)アイテムが各消費アイテムだった場合
				case SimItemType.Item:
				{
					// (R)所持アイテム数を取得
					retNum = SimItemUtil.GetItemNumber( itemId );
					break;
				}
			}
			return retNum;
		}

		//--------------------------
		// 素材所持数取得（IDが指定されていない錬金素材の場合）
		//--------------------------
		private int PossesionNoIdNum( SimJsonAlchemyRecipeData recipe , bool isLimit = false )
		{
			// Reads jsonEquipDatas.gear with no null check, so equipment data must be loaded
			// before calling.
			int				retNum		= 0;
			// フロッグ以外ではプレイヤー武器のみが判定対象
			{
				// Each nonzero recipe field must match the gear's base data; a zero field accepts
				// any value.
				foreach( SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear )
				{
					// (R)装備武器が敵用ならスキップ
					if( !recipe.isFrog && SimBaseDataUtil.GetBaseData(gear).purpose != 1 )
					{
						continue;
					}
					// (R)系統指定があって、指定したものと異なればスキップ
					if( recipe.genus != 0 && SimBaseDataUtil.GetBaseData(gear).classis != recipe.genus )
					{
						continue;
					}
					// (R)レアリティ指定があって、指定したものと異なればスキップ
					if( recipe.raity != 0 && SimBaseDataUtil.GetBaseData(gear).rarity != recipe.raity )
					{
						continue;
					}
					// (R)武器種指定があって、指定したものとことなればスキップ
					if( recipe.parts != 0 && recipe.parts != 100 && (SimBaseDataUtil.GetBaseData(gear).type != recipe.parts || recipe.parts == 110 && SimBaseDataUtil.GetBaseData(gear).type < 110 ))
					{
						continue;
					}
					// (R)属性指定があって、指定したものと異なればスキップ
					if( recipe.attribute != 0 && SimBaseDataUtil.GetMonsterBaseData(SimBaseDataUtil.GetBaseData(gear).monsterId).property != recipe.attribute )
					{
						continue;
					}
					
					// (R)所持武器数を加算
					retNum++;
					// With isLimit, each matching gear adds one plus its exceedLimit, matching
					// PossessionNum's gear count.
					if( isLimit )
					{
						// (R)超過数を加算 超過可能限界数量を取得する場合
						retNum += gear.exceedLimit ;
					}
				}
				return retNum;
			}
		}

		//------------------------------------------------
		// 素材所持数のみ
		//------------------------------------------------
		public void MaterialButtonDisplay( SimJsonAlchemyData alchemyData )
		{
			// (R)素材すべてのアイコンを生成する
			for( int i = 0 ; i < alchemyData.recipeData.Length ; i++ )
			{
				// (R)数が0ならスキップ
				if( alchemyData.recipeData[i].num == 0 )
				{
					continue;
				}
				// evolutionMaterial is indexed by the same slot number and must have an entry for
				// every slot with a nonzero num.
				SimEvolutionMaterial	mate	= SimParamManager.evolutionParameter.evolutionMaterial[i];

				// Example: need 2 with 2 selected hides the button; with 1 selected the checks
				// below can show it again.
				if( mate.selectCount >= alchemyData.recipeData[i].num )
				{
					// (R)選択済みでボタンを消す
					_materialButton[ i ].gameObject.SetActive( false );
				}
				// (R)選択済みの状態でなければ
				// (R)かつ特殊選択がない
				if( mate.selectCount < alchemyData.recipeData[i].num && alchemyData.recipeData[i].itemId.Length == 0 )
				{
					_materialButton[ i ].gameObject.SetActive( true );
				}
				else if( mate.selectCount < alchemyData.recipeData[i].num && 
						SimItemUtil.GetItemType( alchemyData.recipeData[i].itemId[0] ) == SimItemType.Gear )
				{
					_materialButton[ i ].gameObject.SetActive( true );
				}
			}
		}
		public void MaterialGearIconReSetup( SimJsonAlchemyData alchemyData )
		{
			// (R)素材すべてのアイコンを生成する
			for( int i = 0 ; i < SimParamManager.evolutionParameter.evolutionMaterial.Length ; i++ )
			{
				// (R)素材をまだ一つも選択していなければ
				if( SimParamManager.evolutionParameter.evolutionMaterial[i].selectCount == 0 )
				{
					// (R)数が0ならスキップ
					if( alchemyData.recipeData[i].num == 0 )
					{
						continue;
					}
					
					if( alchemyData.recipeData[i].itemId.Length >= 2 || alchemyData.recipeData[i].itemId.Length == 0 )
					{
						// (R)アイテムIDが複数存在、もしくはアイテムID指定なしの場合
						Destroy(_gearIcon[i].gameObject );
						_gearIcon[i] = null;
						_gearIcon[i] = SysGameObjectExtension.InstantiateAsChild(
							SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ),
							_gearIconRoot[i] ).GetComponent<SimUIGearIcon>();

						// (R)アイテムを選択前のアイコンとしてセットアップ
						_gearIcon[i].SetupSecret();
						_gearIcon[i].SetSecretPush();
						// (R)アイテム素材ボタンを生成
						_materialButton[ i ].gameObject.SetActive( true );
					}
				}
				else
				{
					// (R)選択済みのアイテムを選択前のアイコンとして再セットアップ
					Destroy(_gearIcon[i].gameObject);
					_gearIcon[i] = null;
					_gearIcon[i] = SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ),
						_gearIconRoot[i] ).GetComponent<SimUIGearIcon>();
					
					// Once any material is selected, the icon shows the first selected gear,
					// however many have been chosen.
					_gearIcon[i].Setup( SimParamManager.evolutionParameter.evolutionMaterial[i].materialGear[0],false,false );
				}
			}
			
		}
		// 再セットアップ用（錬金個数指定対応版）
		public void ReSetup( SimJsonAlchemyData alchemyData , int alchemyCount = 0 )
		{
			// Same flow as Setup, except the gold cost and the need count are multiplied by
			// alchemyCount.
			for( int i = 0 ; i < MATERIAL_MAX ; i++ )
			{
				_materialObject[i].SetActive( false );
			}
			
			// (R)ゴールド必要数のセット（合成個数分の素材ゴールド価格も取得する）
			if( alchemyData.gold * alchemyCount <= SimParamManager.jsonHome.userParam.gold )
			{
				_needGoldLabel.color	= Color.white;
			}
			else
			{
				_needGoldLabel.color	= Color.red;
			}
			_needGoldLabel.text = (alchemyData.gold * alchemyCount).ToString();
			int	posession		= 0;
			int	posessionLimit	= 0;
			for( int i = 0 ; i < alchemyData.recipeData.Length ; i++ )
			{
				// (R)スロット１つ分の素材データ
				SimJsonAlchemyRecipeData recipe = alchemyData.recipeData[i];
				
				// (R)素材が一つも無いならスキップ
				if( recipe.num == 0 )
				{
					continue;
				}
				if( recipe.itemId.Length > 0 )
				{
					// (R)素材に特定IDの武器の指定があるパターン( 3～6個目に適用 )
					foreach( int itemId in recipe.itemId )
					{
						// (R)所持武器数を加算
						// (R)武器種イコール武器IDではないこのステートメントでは使えない
						posession		+= PossessionNum( itemId , false , 1 );
						// (R)超過数を加算 現最大値（+超過数最大）を取得する場合
						posessionLimit	+= PossessionNum( itemId , true , 1 );
					}
				}
				else
				{
					// (R)素材に特定IDの指定が無いパターン( 1～2個目に適用 )
					// (R)所持武器数を加算
					posession		+= PossesionNoIdNum( recipe , false );
					// (R)超過数を加算 現最大値（+超過数最大）を取得する場合
					posessionLimit	+= PossesionNoIdNum( recipe , true );
				}
				// (R)素材スロットの表示切り替えを有効化
				_itemNameLabel[i].text = recipe.name;
				// (R)素材ラベルを有効化
				_materialObject[i].SetActive( true );
				// (R)素材に必要な錬金個数分の数値を素材必要数表示に加える
				_needNumLabel[i].text = (recipe.num * alchemyCount).ToString();
				// (R)素材所持数／素材名称の表示切り替え
				if( posessionLimit >= recipe.num )
				{
					// The color check still compares the limit count with recipe.num for a single
					// craft, not the multiplied figure shown in the need label.
					_possessionLabel[i].color		= Color.white;
					_possessionNumLabel[i].color	= Color.white;
					_gearCommentLabel[i].color		= Color.white;
					_gearCommentLabel[i].text		= SysTextData.GetText( "equip_material_select" );
				}
				else
				{
					_possessionLabel[i].color		= Color.red;
					_possessionNumLabel[i].color	= Color.red;
					_gearCommentLabel[i].color		= Color.red;
					_gearCommentLabel[i].text		= SysTextData.GetText( "equip_material_none" );
					_materialButton[i].isEnable		= false;
				}
				_possessionNumLabel[i].text = posession.ToString();
				posession			= 0;
				posessionLimit		= 0;
			}// (R)for i end;

		}

	}// (R)class

}
