/*
 * Fills the status panel of an alchemy result in one of two layouts chosen by
 * alchemyData.itemType. Type 1 with a gear item id shows the gear layout with name, ability, burst
 * text, a gear icon and orb slot sprites. Type 1 with any other item shows the item layout with a
 * common icon. Types 2 and 3 show the item layout with the treasure sprite and the item button.
 * Other itemType values change nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIAlchemyStatus : MonoBehaviour
	{
		private SimUIGearIcon gearIcon_;
		//--------------------------
		private SimUIOrbIcon[] orbIcon_	= new SimUIOrbIcon[8];
		//--------------------------
		private const int		INIT_AWAKE	= 0;
		//--------------------------
		private SimUICommonIcon			commonIcon_;
		//--------------------------
		[SerializeField]	private GameObject 		_goGear;						// (R)武器ステータスのトップオブジェクト
		[SerializeField]	private GameObject 		_goItem;						// (R)武器以外のアイテムステータスのトップオブジェクト
		
		[SerializeField]	Transform				_gearIconRoot;					// (R)ギアアイコンの生成場所のルートオブジェクト
		[SerializeField]	Transform				_itemIconRoot;					// (R)武器以外のアイテムアイコンの生成場所のルートオブジェクト
		//--------------------------
		[SerializeField]	private Transform[]		_orbIconTransform;
		[SerializeField]	private UISprite[]		_orbSprites;
		
		[SerializeField]	private UILabel			_nameLabel;						// (R)武器名ラベル
		[SerializeField]	private UILabel			_burstNameLabel;				// (R)バースト名ラベル
		[SerializeField]	private UILabel			_burstDetailLabel;				// (R)バースト解説ラベル
		[SerializeField]	private UILabel			_abilityNameLabel;				// (R)アビリティ名ラベル
		[SerializeField]	private UILabel			_abilityDetailLabel;			// (R)アビリティ解説ラベル
		[SerializeField]	private UILabel[]		_labelAbilityTitle;				// (R)アビリティタイトルラベル
		
		[SerializeField]	private UILabel			_singleDetailLabel;				// (R)武器以外のアイテム用解説文ラベル
		
		[SerializeField]	private UISprite		_itemSprite;					// (R)武器以外のアイテムがスプライトの場合のスプライト
		
		[SerializeField]	private SimUIButton		_itemButton;					// (R)武器以外のアイテムタップ用ボタン

		[SerializeField]	private UILabel			_countLabel;					// (R)一度にまとめて錬金する際に制作できる武器数のラベル
		[SerializeField]	private SimUIButton		_countButton;					// (R)上記ラベルのタップ用ボタン

		public SimUIGearIcon	gearIcon
		{
			get
			{
				return gearIcon_;
			}
		}
		
		public SimUIOrbIcon[]	orbIcon
		{
			get
			{
				return orbIcon_;
			}
		}

		public SimUIButton	itemButton
		{
			get
			{
				return _itemButton;
			}
		}

		public UILabel	countLabel
		{
			get
			{
				return _countLabel;
			}
		}

		public SimUIButton	countButton
		{
			get
			{
				return _countButton;
			}
		}

		// セットアップ関数
		public void Setup( SimJsonAlchemyData alchemyData )
		{
			if( alchemyData.itemType == 1 )
			{
				// (R)アイテムIDが武器だった場合
				if( SimItemUtil.GetItemType( alchemyData.itemuId ) == SimItemType.Gear )
				{
					SetupGear( alchemyData );
				}
				else
				{
					// （R）アイテムIDが武器以外だった場合
					SetupSingle( alchemyData );
				}
			}
			else if( alchemyData.itemType == 2 )
			{
				// (R)袋入りのアイテムだった場合
				SetupSprite( alchemyData , "spr_treasure" );
			}
			else if( alchemyData.itemType == 3 )
			{
				// (R)袋入り断片の場合
				SetupSprite( alchemyData , "spr_treasure" );
			}
		}
		
		// 武器セットアップ
		private void SetupGear( SimJsonAlchemyData alchemyData )
		{
			// 武器アイテムらしきステータスを参照なので武器データへ
			SimJsonGearData			baseData	= SimGearLevelUtil.CreateGearData( alchemyData.itemuId, 1 );
			// A gear without base data or awake entries returns here, leaving both layout objects
			// as they were.
			SimJsonGearBaseData		bd		= SimBaseDataUtil.GetBaseData( baseData ) ;
			
			if( null == bd )
			{
				return;
			}
			
			if( bd.awake.Length == 0 )
			{
				return;
			}
			// (R)武器ステータス表示オブジェクトを有効化
			_goGear.SetActive(true);
			// (R)武器以外のステータス表示オブジェクトを無効化
			_goItem.SetActive( false);
			
			// (R)武器名表示
			_nameLabel.text					= bd.name;
			// (R)アビリティ名表示
			_abilityNameLabel.text			= bd.awake[INIT_AWAKE].abilityName ;
			// (R)アビリティ解説文表示
			_abilityDetailLabel.text		= bd.awake[INIT_AWAKE].abilityDetail ;
			
			// (R)バースト名表示
			_burstNameLabel.text			= bd.gearBurstBattleName;
			// (R)バーストデータ（マスタ）を取得しバースト解説文表示
			_burstDetailLabel.text			= SimBaseDataUtil.GetGearBurstBaseData( bd ).detail;
			
			// (R)頭武器のときだけ「アイテム」ではなく「爆熱覚醒」とする
			foreach( UILabel label in _labelAbilityTitle )
			{
				// Type 101 uses the head ability text key; every other type uses the common one.
				label.text					= SysTextData.GetText(( bd.type != 101 ) ? "common_ability" : "common_head_ability");
			}
			
			// (R)武器アイコンを生成し引数のデータでセットアップ
			if( null != _gearIconRoot )
			{
				// The gear icon is created only when its root is assigned; otherwise gearIcon_
				// keeps its previous value.
				gearIcon_						= DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
					SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ),
					_gearIconRoot ).GetComponent<SimUIGearIcon>();
				
				gearIcon_.Setup( baseData , false , false );
				// (R)アイテム名表示を無効化
				gearIcon_.showLabel				= SimUIGearIcon.IconLabel.None;
			}
			
			// (R)各スロットランク表示用スプライト
			int	idx	= 0;
			// Reads orbSlotInfo at the same index as each sprite, so bd.orbSlotInfo must be at
			// least as long as _orbSprites; e.g. rarity 3 gives "spr_orb_slot_s_3".
			foreach( UISprite sp in _orbSprites )
			{
				sp.gameObject.SetActive( true );
				sp.spriteName					= "spr_orb_slot_s_" + bd.orbSlotInfo[ idx ].orbSlotRarity ;
				idx ++;
			}
		}
		
		// 武器以外のアイテムセットアップ
		private void SetupSingle( SimJsonAlchemyData alchemyData )
		{
			// (R)武器ステータス表示オブジェクトを無効化
			_goGear.SetActive( false );
			// (R)武器以外のステータス表示オブジェクトを有効化
			_goItem.SetActive( true );
			
			// The icon comes from the object pool and is parented to the item icon root.
			commonIcon_		= SimObjectPool.CreateCommonIcon( _itemIconRoot );
			// (R)武器以外のアイテム用アイコンを生成し引数のデータでセットアップ
			commonIcon_.Setup( alchemyData.itemuId ,1 , false );
			// (R)アイテム名表示
			_nameLabel.text					= alchemyData.name;
			// (R)アイテム解説文表示
			_singleDetailLabel.text			= alchemyData.detail;

			// (R)スプライト系を無効化
			_itemSprite.enabled	= false;
			// The sprite and the item button are turned off in this layout; SetupSprite turns them
			// back on.
			_itemButton.gameObject.SetActive(false);
		}
		
		private void SetupSprite( SimJsonAlchemyData alchemyData , string str )
		{
			// (R)武器ステータス表示オブジェクトを無効化
			_goGear.SetActive(false);
			// (R)武器以外のステータス表示オブジェクトを有効化
			_goItem.SetActive(true);
			
			// No common icon is used here, so the reference is cleared.
			commonIcon_	= null;
			
			// (R)アイテム名表示
			_itemSprite.spriteName			= str;
			_nameLabel.text					= alchemyData.name;
			_singleDetailLabel.text			= alchemyData.detail;

			_itemSprite.gameObject.SetActive(true);
			_itemSprite.enabled	= true;
			_itemButton.gameObject.SetActive(true);
		}
	}
}
