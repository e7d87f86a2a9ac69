/*
 * Fills the monster core panel of the equip screen with level, attack, HP, the strongest and
 * weakest elemental attack and defense bonuses, the first potential, the hunting skill and the
 * first unique ability. Setup resolves by name any button, label and zoom references left
 * unassigned in the inspector, and the parameter methods then write to them. One SetupParameter
 * overload works from a hunter's equipped cores, computing values at their combined level with a
 * weapon-dependent cap. The other works from a single gear item and computes every value at the
 * table's maximum level. Both read base data rows by monster id and category, sort the elemental
 * rows by strength, and then let SetupGearSense, SetupMonsterBurst and SetupMoncoreAbility display
 * from the shared lists and burst class.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// 装備画面のモンスターコア.
	/// </summary>
	public class SimUIEquipMoncore : MonoBehaviour
	{
		/// <summary>
		/// UI装備ボタン.
		/// </summary>
		public SimUIButton equipDecideButton {
			get { 
				return _equipDecideButton;
			}
		}
		/// <summary>
		/// UI外すボタン.
		/// </summary>
		public SimUIButton equipRemoveButton {
			get { 
				return _equipRemoveButton;
			}
		}
		/// <summary>
		/// UI指輪ボタン配列.
		/// </summary>
		public SimUIButton[] equipButtons {
			get { 
				return _equipButtons;
			}
		}
		/// <summary>
		/// UI礼装アイコンの位置.
		/// </summary>
		public Transform[] gearIconTrans {
			get { 
				return _gearIconTrans;
			}
		}
		/// <summary>
		/// UI礼装潜在ボタン.
		/// </summary>
		public SimUIButton potentialButton {
			get { 
				return _button;
			}
		}
		/// <summary>
		/// GUI礼装潜在の情報.
		/// </summary>
		public SimJsonGearPotentialBaseData potentialBase {
			// Holds the potential entry last shown by SetupGearSense; because it is serialized, it
			// can carry an inspector value until that method first runs.
			get {
				return _potentialBase;
			}
		}
		/// <summary>
		/// GUI狩猟スキルのボタン.
		/// </summary>
		public SimUIButton monsterBurstButton {
			get { 
				return _monsterBurstButton;
			}
		}
		/// <summary>
		/// GUI固有スキルのボタン.
		/// </summary>
		public SimUIButton moncoreAbilityButton {
			get { 
				return _moncoreAbilityButton;
			}
		}
		/// <summary>
		/// ズームインスプライト.
		/// </summary>
		public UISprite zoomIn {
			get { 
				return _zoomIn;
			}
		}
		/// <summary>
		/// ズームアウトスプライト.
		/// </summary>
		public UISprite zoomOut {
			get { 
				return _zoomOut;
			}
		}
		/// <summary>
		/// ズームボタン.
		/// </summary>
		public SimUIButton zoomButton {
			get { 
				return _zoomButton;
			}
		}
		/// <summary>
		/// ズームアニメーション.
		/// </summary>
		public Animation zoomAnimation {
			get { 
				return _zoomAnimation;
			}
		}
		/// <summary>
		/// ステータスの強化ボタン.
		/// </summary>
		public SimUIButton strengtButton {
			get { 
				return _strengtButton;
			}
		}
		/// <summary>
		/// モンコア礼装潜在のリスト.
		/// </summary>
		public List<SimJsonGearPotentialBaseData> moncorePotentialList {
			get {
				return _moncorePotentialList;
			}
		}
		/// <summary>
		/// モンコア礼装の固有効果のリスト.
		/// </summary>
		public List<SimJsonAbilityBaseData> moncoreAbilityList {
			get {
				return _moncoreAbilityList;
			}
		}
		/// <summary>
		/// モンコア狩猟スキル.
		/// </summary>
		private GearBurstBaseNameClass moncoreBurstClass {
			// Read by SetupMonsterBurst(hunterData); only the hunter overload of SetupParameter
			// assigns the backing field.
			get {
				return _moncoreBurstClass;
			}
		}

		/// <summary>
		/// SimJsonGearBurstBaseDataのダミー.
		/// </summary>
		private SimJsonGearBurstBaseData gearBurstDummy;
		/// <summary>
		/// モンコアバースト.
		/// </summary>
		private GearBurstBaseNameClass _moncoreBurstClass;
		/// <summary>
		/// UI礼装潜在の配列.
		/// </summary>
		private List<SimJsonGearPotentialBaseData> _moncorePotentialList = new List<SimJsonGearPotentialBaseData>();
		/// <summary>
		/// UI礼装固有ボタンの配列.
		/// </summary>
		private List<SimJsonAbilityBaseData> _moncoreAbilityList = new List<SimJsonAbilityBaseData>();
		/// <summary>
		/// UIモンコアレベルラベル.
		/// </summary>
		[SerializeField]
		private UILabel _lvLabel;
		/// <summary>
		/// UIモンコア攻撃ラベル.
		/// </summary>
		[SerializeField]
		private UILabel _atkLabel;
		/// <summary>
		/// UIモンコア体力ラベル.
		/// </summary>
		[SerializeField]
		private UILabel _hpLabel;
		/// <summary>
		/// UI属性攻撃上のラベル.
		/// </summary>
		[SerializeField]
		private UILabel _attributeHighAtkLabel;
		/// <summary>
		/// UI属性攻撃下のラベル.
		/// </summary>
		[SerializeField]
		private UILabel _attributeLowAtkLabel;
		/// <summary>
		/// UI属性攻撃上のスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _attributeHighAtkSprite;
		/// <summary>
		/// UI属性攻撃下のスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _attributeLowAtkSprite;
		/// <summary>
		/// UI属性防御上のラベル.
		/// </summary>
		[SerializeField]
		private UILabel _attributeHighDefLabel;
		/// <summary>
		/// UI属性防御下のラベル.
		/// </summary>
		[SerializeField]
		private UILabel _attributeLowDefLabel;
		/// <summary>
		/// UI属性防御上のスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _attributeHighDefSprite;
		/// <summary>
		/// UI属性防御下のスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _attributeLowDefSprite;
		/// <summary>
		/// UI装備ボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _equipDecideButton;
		/// <summary>
		/// UI外すボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _equipRemoveButton;
		/// <summary>
		/// UIモンコア指輪ボタン配列.
		/// </summary>
		[SerializeField]
		private SimUIButton[] _equipButtons;
		/// <summary>
		/// UI礼装アイコンの場所.
		/// </summary>
		[SerializeField]
		private Transform[] _gearIconTrans;
		/// <summary>
		/// UI礼装潜在の画像.
		/// </summary>
		[SerializeField]
		private SimUITextureLoader _texLoader;
		/// <summary>
		/// UI礼装潜在ボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _button;
		/// <summary>
		/// UI礼装潜在テキスト.
		/// </summary>
		[SerializeField]
		private UILabel _label;
		/// <summary>
		/// UI礼装潜在テキスト.
		/// </summary>
		[SerializeField]
		private UILabel _labelS;
		/// <summary>
		/// SimJsonGearPotentialBaseData.
		/// </summary>
		[SerializeField]
		private SimJsonGearPotentialBaseData _potentialBase;
		/// <summary>
		/// UIモンスター狩猟スキル名.
		/// </summary>
		[SerializeField]
		private UILabel _monsterBurstTitleLabel;
		/// <summary>
		/// UIモンスター狩猟スキル詳細.
		/// </summary>
		[SerializeField]
		private UILabel _monsterBurstDetileLabel;
		/// <summary>
		/// UIモンスター狩猟スキル.
		/// </summary>
		[SerializeField]
		private SimUIButton _monsterBurstButton;
		/// <summary>
		/// UIモンコア固有名.
		/// </summary>
		[SerializeField]
		private UILabel _moncoreAbilityTitleLabel;
		/// <summary>
		/// UIモンコア固有詳細.
		/// </summary>
		[SerializeField]
		private UILabel _moncoreAbilityDetileLabel;
		/// <summary>
		/// UIモンコア固有ボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _moncoreAbilityButton;
		/// <summary>
		/// ズームボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _zoomButton;
		/// <summary>
		/// ズームインスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _zoomIn;
		/// <summary>
		/// ズームアウトスプライト.
		/// </summary>
		[SerializeField]
		private UISprite _zoomOut;
		/// <summary>
		/// ズームアニメーション.
		/// </summary>
		[SerializeField]
		private Animation _zoomAnimation;
		/// <summary>
		/// ステータスの強化ボタン.
		/// </summary>
		[SerializeField]
		private SimUIButton _strengtButton;
		/// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup(bool isZoom = true){
			//装備決定ボタン
			if(_equipDecideButton == null){
				// Each lookup runs only when the inspector left the field empty; GetComponent is
				// called directly on the GameObject.Find result, so an object with that exact name
				// must be active in the scene.
				_equipDecideButton = GameObject.Find("btn_equip").GetComponent<SimUIButton>();
			}
			// 装備削除ボタン
			if( _equipRemoveButton == null ){
				_equipRemoveButton = GameObject.Find("btn_remove").GetComponent<SimUIButton>();
			}
			// モンスター狩猟スキル名
			if( _monsterBurstTitleLabel == null ){
				_monsterBurstTitleLabel = GameObject.Find("txt_gearburst_name").GetComponent<UILabel>();
			}
			// モンスター狩猟スキル説明
			if( _monsterBurstDetileLabel == null ){
				_monsterBurstDetileLabel = GameObject.Find("txt_effect_gear_burst").GetComponent<UILabel>();
			}
			// モンスター狩猟スキル説明ボタン
			if( _monsterBurstButton == null ){
				_monsterBurstButton = GameObject.Find("btn_detail_gear_burst").GetComponent<SimUIButton>();
			}
			// 固有名
			if( _moncoreAbilityTitleLabel == null ){
				_moncoreAbilityTitleLabel = GameObject.Find("txt_ability_name").GetComponent<UILabel>();
			}
			// 固有詳細
			if( _moncoreAbilityDetileLabel == null ){
				_moncoreAbilityDetileLabel = GameObject.Find("txt_effect_ability").GetComponent<UILabel>();
			}
			// 固有説明ボタン
			if( _moncoreAbilityButton == null ){
				_moncoreAbilityButton = GameObject.Find("btn_detail_ability").GetComponent<SimUIButton>();
			}
			//ズームボタン.
			if(_zoomButton == null){
				_zoomButton = GameObject.Find("btn_zoom_moncore").GetComponent<SimUIButton>();
			}
			//ズームインスプライト.
			if(_zoomIn == null){
				_zoomIn = GameObject.Find("zoom_in_moncore").GetComponent<UISprite>();
			}
			//ズームアウトスプライト.
			if(_zoomOut == null){
				_zoomOut = GameObject.Find("zoom_out_moncore").GetComponent<UISprite>();
			}
			//ステータスの強化ボタン.
			if(_strengtButton == null){
				_strengtButton = GameObject.Find("btn_strengthen_moncore").GetComponent<SimUIButton>();
			}

			// isZoom picks the starting zoom state: buttonNo 0 with the zoom-in sprite shown, or
			// buttonNo 1 with the zoom-out sprite shown; the two sprites are always set opposite
			// to each other.
			if (isZoom ) {
				_zoomButton.buttonNo = 0;
				_zoomIn.gameObject.SetActive (true);
				_zoomOut.gameObject.SetActive (false);
			} else {
				_zoomButton.buttonNo = 1;
				_zoomIn.gameObject.SetActive (false);
				_zoomOut.gameObject.SetActive (true);
			}
		}
		/// <summary>
		/// パラメータの設定.
		/// </summary>
		/// <param name="hunterData">Hunter data.</param>
		/// <param name="moncorePotential">Moncore potential.</param>
		/// <param name="moncoreAbility">Moncore ability.</param>
		public void SetupParameter(SimJsonHunterData hunterData, List<SimJsonGearPotentialBaseData> moncorePotential, List<SimJsonAbilityBaseData> moncoreAbility, GearBurstBaseNameClass moncoreBurstClass) {
			// Clearing first means every early return below leaves a blank panel rather than
			// values from the previous hunter.
			ParameterReset();
			// The caller's lists are stored by reference, so later in-place rebuilds by
			// SetMoncoreAbilityList or SetMoncorePotentialList operate on those same list objects.
			_moncorePotentialList = moncorePotential;
			_moncoreAbilityList = moncoreAbility;
			//モンコア狩猟スキルを下でとってくるのを一回やめにしてGearBurstBaseNameClassから限定化スキルを入れてもらう

			_moncoreBurstClass = moncoreBurstClass;

			//確認
			if (SimMoncoreUtil.EquipMoncoreSetCheck(hunterData) == false) {
				// A rejected set ends here with every label cleared and both high elemental
				// sprites hidden; the burst and ability setup below is skipped.
				ParameterReset ();
				return;
			}

			//総レベル判定
			int totalLevel = SimMoncoreUtil.TotalMoncoreLevel(hunterData);
			//ベースデータ取得
			SimJsonAbilityMoncoreBaseData[] moncoreBaseData =SimBaseDataUtil.GetMoncoreBaseData (
				SimBaseDataUtil.GetBaseData (hunterData.moncoreWeapon [0]).monsterId, (int)MoncoreType.MoncoreStatus);
			// Status rows are looked up through the monster of the first weapon core only; a null
			// result blanks the panel, while an empty array passes and is caught later by the
			// empty-list check.
			if (moncoreBaseData == null) {
				ParameterReset ();
				return;
			}

			// Shows the combined level of all equipped cores, the same value used for every capped
			// calculation below.
			_lvLabel.text = totalLevel.ToString ();
			List<MoncoreAttributeData> atkList = new List<MoncoreAttributeData> ();
			List<MoncoreAttributeData> defList = new List<MoncoreAttributeData> ();
			foreach (SimJsonAbilityMoncoreBaseData moncoreData in moncoreBaseData) {
				// Routes each status row by effect_id: Atk and Hp write straight to their labels,
				// and any other id may fall into the elemental attack or defense range.
				switch ((MoncoreType)moncoreData.effect_id) {
				case MoncoreType.Atk:
					// CalcEffectValueLvLimit receives the combined level plus the hunter's weapon,
					// and its float result is truncated to int before formatting.
					_atkLabel.text = MoncoreParamText( (int)SimMoncoreUtil.CalcEffectValueLvLimit( 
						totalLevel, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve, hunterData.weapon)); // モンコアレベル上限追加
					break;
				case MoncoreType.Hp:
					_hpLabel.text = MoncoreParamText( (int)SimMoncoreUtil.CalcEffectValueLvLimit( 
						totalLevel, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve, hunterData.weapon)); // モンコアレベル上限追加
					break;
				default:
					// The test is AttributeAttack <= effect_id < AttributeDefense; ids outside
					// both elemental ranges are ignored.
					if ((moncoreData.effect_id) > ((int)MoncoreType.AttributeAttack -1)
						&& (moncoreData.effect_id) < ((int)MoncoreType.AttributeDefense)) {
						// 属性攻撃
						MoncoreAttributeData attackData = new MoncoreAttributeData ();
						// maxParam is the row's value at its own level_max, so the ordering
						// reflects each element's full strength rather than the hunter's current
						// level.
						attackData.maxParam = SimMoncoreUtil.CalcEffectValue (
							moncoreData.level_max, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve);
						attackData.type = moncoreData.effect_id;
						attackData.moncoreBaseData = moncoreData;
						atkList.Add (attackData);
					}
					// This is a separate if rather than else-if, but the range AttributeDefense <=
					// effect_id < EquipMax does not overlap the attack range, so a row lands in at
					// most one list.
					if ((moncoreData.effect_id) > ((int)MoncoreType.AttributeDefense -1)
						&& (moncoreData.effect_id) < ((int)MoncoreType.EquipMax)) {
						// 属性防御
						MoncoreAttributeData defenceData = new MoncoreAttributeData ();
						defenceData.maxParam = SimMoncoreUtil.CalcEffectValue (
							moncoreData.level_max, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve);
						defenceData.type = moncoreData.effect_id;
						defenceData.moncoreBaseData = moncoreData;
						defList.Add (defenceData);
					}
					break;
				}
			}
			//攻撃強化力をソート
			atkList.Sort((MoncoreAttributeData a, MoncoreAttributeData b) => {
				// Sorts descending by maxParam. Both values are truncated first, so 12.7 and 12.2
				// both compare as 12 and tie, and List.Sort gives tied rows no guaranteed order.
				return  (int)b.maxParam - (int)a.maxParam;
			});
			//防御強化力をソート
			defList.Sort((MoncoreAttributeData a, MoncoreAttributeData b) => {
				return (int)b.maxParam - (int)a.maxParam;
			});
			//ソート後の配列の数を見る
			int countAtk = atkList.Count - 1;
			int countDef = defList.Count - 1;

			// 0未満なら
			if( countAtk < 0 || countDef < 0){
				ParameterReset();
				return;
			}		
			//攻撃強化力
			_attributeHighAtkSprite.gameObject.SetActive(true);
			_attributeHighDefSprite.gameObject.SetActive(true);
			//攻撃
			_attributeHighAtkLabel.text = MoncoreParamText(
				(int)SimMoncoreUtil.CalcEffectValueLvLimit(
					// 属性攻撃・防御の値がベースレベルにより制限される不具合修正
					totalLevel, atkList [0].moncoreBaseData.effect1_min, atkList [0].moncoreBaseData.effect1_max, 
					atkList [0].moncoreBaseData.level_max, atkList [0].moncoreBaseData.level_curve, hunterData.weapon));
			_attributeLowAtkLabel.text = MoncoreParamText(
				(int)SimMoncoreUtil.CalcEffectValueLvLimit(
					totalLevel, atkList [countAtk].moncoreBaseData.effect1_min, atkList [countAtk].moncoreBaseData.effect1_max, 
					atkList [countAtk].moncoreBaseData.level_max, atkList [countAtk].moncoreBaseData.level_curve, hunterData.weapon));
			//防御
			_attributeHighDefLabel.text = MoncoreParamText(
				(int)SimMoncoreUtil.CalcEffectValueLvLimit(
					totalLevel, defList [0].moncoreBaseData.effect1_min, defList [0].moncoreBaseData.effect1_max, 
					defList [0].moncoreBaseData.level_max, defList [0].moncoreBaseData.level_curve, hunterData.weapon));
			_attributeLowDefLabel.text = MoncoreParamText(
				(int)SimMoncoreUtil.CalcEffectValueLvLimit(
					totalLevel, defList [countDef].moncoreBaseData.effect1_min, defList [countDef].moncoreBaseData.effect1_max, 
					defList [countDef].moncoreBaseData.level_max, defList [countDef].moncoreBaseData.level_curve, hunterData.weapon));
			//属性スプライトの設定
			_attributeHighAtkSprite.spriteName = AttributeSpriteName (atkList[0].moncoreBaseData);
			_attributeHighDefSprite.spriteName = AttributeSpriteName (defList[0].moncoreBaseData);
			//一個目を削除し、再度ループさせる
			atkList.RemoveAt(0);
			defList.RemoveAt(0);
			//データの設定
			_attributeLowAtkSprite.GetComponent<AttributeIconSwitching>().SetupIconData(atkList);
			_attributeLowDefSprite.GetComponent<AttributeIconSwitching>().SetupIconData(defList);

			//礼装気質系のセットアップ
			SetupGearSense ();
			//モンスター狩猟スキルの設定
			SetupMonsterBurst(hunterData);
			//固有の設定
			SetupMoncoreAbility ();
		}
		/// <summary>
		/// パラメータの設定(補強用).
		/// </summary>
		public void SetupParameter(SimJsonGearData gearData) {
			// Reinforcement preview reads the status rows of the gear's own monster. Null or empty
			// data returns without clearing, so the panel keeps whatever it showed before.
			SimJsonAbilityMoncoreBaseData[] moncoreBaseData = SimBaseDataUtil.GetMoncoreBaseData (
				SimBaseDataUtil.GetBaseData (gearData).monsterId, (int)MoncoreType.MoncoreStatus);
			if( moncoreBaseData == null || moncoreBaseData.Length == 0 ){
				return;
			}

			//最大レベルで計算する
			int totalLevel = moncoreBaseData[0].level_max;

			// The first row's level_max is used as the level for every row; for example, a first
			// row with level_max 50 displays 50 and computes all rows at level 50.
			_lvLabel.text = totalLevel.ToString();
			List<MoncoreAttributeData> atkList = new List<MoncoreAttributeData>();
			List<MoncoreAttributeData> defList = new List<MoncoreAttributeData>();
			foreach( SimJsonAbilityMoncoreBaseData moncoreData in moncoreBaseData ){
				switch( ( MoncoreType )moncoreData.effect_id ){
				case MoncoreType.Atk:
					// No weapon cap applies here; this is plain CalcEffectValue at the maximum
					// level.
					_atkLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
						totalLevel, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve ));
					break;
				case MoncoreType.Hp:
					_hpLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
						totalLevel, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve) );
					break;
				default:
					if((moncoreData.effect_id) > ((int)MoncoreType.AttributeAttack -1)
						&& (moncoreData.effect_id) < ((int)MoncoreType.AttributeDefense)){	
						// 属性攻撃
						MoncoreAttributeData attackData = new MoncoreAttributeData();
						// Here maxParam and the displayed values come from the same level, so the
						// sort order matches what is shown, whereas the hunter overload sorts by
						// each row's own level_max.
						attackData.maxParam = SimMoncoreUtil.CalcEffectValue(totalLevel
							, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve );
						attackData.type = moncoreData.effect_id;
						attackData.moncoreBaseData = moncoreData;
						atkList.Add( attackData );
					}
					if( (moncoreData.effect_id) > ((int)MoncoreType.AttributeDefense -1)
						&& (moncoreData.effect_id) < ((int)MoncoreType.EquipMax)){
						// 属性防御
						MoncoreAttributeData defenceData = new MoncoreAttributeData();
						defenceData.maxParam = SimMoncoreUtil.CalcEffectValue(totalLevel
							, moncoreData.effect1_min, moncoreData.effect1_max, moncoreData.level_max, moncoreData.level_curve );
						defenceData.type = moncoreData.effect_id;
						defenceData.moncoreBaseData = moncoreData;
						defList.Add( defenceData );
					}
					break;
				}
			}
			//攻撃強化力をソート
			atkList.Sort(( MoncoreAttributeData a, MoncoreAttributeData b ) =>{
				return (int)b.maxParam - (int)a.maxParam;
			});
			//防御強化力をソート
			defList.Sort(( MoncoreAttributeData a, MoncoreAttributeData b ) =>{
				return (int)b.maxParam - (int)a.maxParam;
			});
			//ソート後の配列の数を見る
			int countAtk = atkList.Count - 1;
			int countDef = defList.Count - 1;
			// 0未満なら
			if( countAtk < 0 || countDef < 0){
				ParameterReset();
				return;
			}		
			//攻撃強化力
			_attributeHighAtkSprite.gameObject.SetActive(true);
			_attributeHighDefSprite.gameObject.SetActive(true);
			//攻撃
			_attributeHighAtkLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
				totalLevel, atkList[0].moncoreBaseData.effect1_min, atkList[0].moncoreBaseData.effect1_max, 
				atkList[0].moncoreBaseData.level_max, atkList[0].moncoreBaseData.level_curve));
			_attributeLowAtkLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
				totalLevel, atkList[countAtk].moncoreBaseData.effect1_min, atkList[countAtk].moncoreBaseData.effect1_max, 
				atkList[countAtk].moncoreBaseData.level_max, atkList[countAtk].moncoreBaseData.level_curve));
			//防御
			_attributeHighDefLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
				totalLevel, defList[0].moncoreBaseData.effect1_min, defList[0].moncoreBaseData.effect1_max, 
				defList[0].moncoreBaseData.level_max, defList[0].moncoreBaseData.level_curve));
			_attributeLowDefLabel.text = MoncoreParamText((int)SimMoncoreUtil.CalcEffectValue(
				totalLevel, defList[countDef].moncoreBaseData.effect1_min, defList[countDef].moncoreBaseData.effect1_max, 
				defList[countDef].moncoreBaseData.level_max, defList[countDef].moncoreBaseData.level_curve));

			//属性スプライトの設定
			_attributeHighAtkSprite.spriteName = AttributeSpriteName(atkList[0].moncoreBaseData);
			_attributeHighDefSprite.spriteName = AttributeSpriteName(defList[0].moncoreBaseData);
			//一個目を削除し、再度ループさせる
			atkList.RemoveAt(0);
			defList.RemoveAt(0);
			//データの設定
			_attributeLowAtkSprite.GetComponent<AttributeIconSwitching>().SetupIconData(atkList);
			_attributeLowDefSprite.GetComponent<AttributeIconSwitching>().SetupIconData(defList);

			//モンコア固有のセットアップ
			SetMoncoreAbilityList(gearData);
			//モンコア潜在のリスト
			SetMoncorePotentialList(gearData);
			//礼装気質系のセットアップ
			SetupGearSense ();
			//モンスター狩猟スキルの設定
			SetupMonsterBurst(gearData);
			//固有の設定
			SetupMoncoreAbility ();
		}
		/// <summary>
		/// パラメータ表示用テキストを返す.
		/// </summary>
		private string MoncoreParamText(int param)
		{
			// パラメータがプラスだけになった場合テキストが変わるかもしれないので
			string str = @"+" + DRAROTEC.SysTextData.GetText( "equip_moncore_param", new object[]{param.ToString()} );

			// The '+' is prepended outside the localized text; for example, param 120 becomes '+'
			// followed by the equip_moncore_param text with 120 filled in.
			return str;
		}
		/// <summary>
		/// モンコア固有一覧の設定.
		/// </summary>
		/// <param name="gearData">Gear data.</param>
		private void SetMoncoreAbilityList(SimJsonGearData gearData){
			// Rebuilds the list in place; after the hunter overload this field may refer to the
			// caller's list, which is then emptied as well.
			_moncoreAbilityList.Clear ();
			// モンコアの固有効果
			SimJsonAbilityMoncoreBaseData[] moncoreData = SimBaseDataUtil.GetMoncoreBaseData(
				SimBaseDataUtil.GetBaseData (gearData).monsterId, (int)MoncoreType.MoncoreAbility);
			// Each ability row's '[arg effectNo]' placeholder is replaced with its value at
			// level_max; for example, effectNo 1 with a value of 15 turns '[arg 1]' into '15'.
			foreach (SimJsonAbilityMoncoreBaseData moncore in moncoreData) {
				SimJsonAbilityBaseData moncoreAbility = SimBaseDataUtil.GetAbilityBaseData(moncore.effect_id);
				int val = ( int )SimMoncoreUtil.CalcEffectValue( moncore.level_max,moncore.effect1_min,
					moncore.effect1_max, moncore.level_max,moncore.level_curve );

				// name and detail are written onto the object returned by GetAbilityBaseData,
				// while the potential list below builds a fresh object for each entry.
				moncoreAbility.name = moncore.name;
				moncoreAbility.detail = moncore.detail.Replace("[arg "+moncore.effectNo+"]",val.ToString());
				_moncoreAbilityList.Add (moncoreAbility);
			}
		}
		/// <summary>
		/// モンコア潜在の設定.
		/// </summary>
		/// <param name="gearData">Gear data.</param>
		private void SetMoncorePotentialList(SimJsonGearData gearData){
			// Same in-place rebuild as the ability list, taking its rows from the potential
			// category.
			_moncorePotentialList.Clear ();
			// モンコアの潜在効果
			SimJsonAbilityMoncoreBaseData[] moncoreData = SimBaseDataUtil.GetMoncoreBaseData(
				SimBaseDataUtil.GetBaseData (gearData).monsterId, (int)MoncoreType.MoncorePotential );
			foreach (SimJsonAbilityMoncoreBaseData moncore in moncoreData) {
				// A potential row's effect_id is a gear potential id, and its base entry supplies
				// the name, icon and detail template.
				SimJsonGearPotentialBaseData baseData = SimBaseDataUtil.GetGearPotentialBaseData (moncore.effect_id);
				int val = ( int )SimMoncoreUtil.CalcEffectValue(moncore.level_max, moncore.effect1_min,
					moncore.effect1_max, moncore.level_max, moncore.level_curve );

				// 詳細の引数を計算値で置き換える (the shared base data keeps its placeholder)
				SimJsonGearPotentialBaseData moncorePotential = new SimJsonGearPotentialBaseData { id = baseData.id, name = baseData.name, affectId = baseData.affectId, affectValue = baseData.affectValue, iconId = baseData.iconId };
				moncorePotential.detail = baseData.detail.Replace("[arg "+moncore.effectNo+"]",val.ToString());
				_moncorePotentialList.Add (moncorePotential);
			}
		}
		/// <summary>
		/// パラメータのリセット.
		/// </summary>
		private void ParameterReset(){
			// Blanks every status label and hides the elemental and potential visuals; it leaves
			// the stored lists, the burst class and the zoom state untouched.
			_lvLabel.text = string.Empty;
			_atkLabel.text = string.Empty;
			_hpLabel.text = string.Empty;
			_attributeHighAtkLabel.text = string.Empty;
			_attributeLowAtkLabel.text = string.Empty;
			_attributeHighDefLabel.text = string.Empty;
			_attributeLowDefLabel.text = string.Empty;
			_attributeHighAtkSprite.gameObject.SetActive(false);
			_attributeHighDefSprite.gameObject.SetActive(false);
			// null is the clear signal for the switching icons.
			_attributeLowAtkSprite.GetComponent<AttributeIconSwitching>().SetupIconData(null);
			_attributeLowDefSprite.GetComponent<AttributeIconSwitching>().SetupIconData(null);
			//リセットする時にボタンを消す
			_button.gameObject.SetActive (false);
			//モンスター狩猟スキル
			_monsterBurstTitleLabel.text = string.Empty;
			_monsterBurstDetileLabel.text = string.Empty;
			//固有
			_moncoreAbilityTitleLabel.text = string.Empty;
			_moncoreAbilityDetileLabel.text = string.Empty;
		}
		/// <summary>
		/// 属性スプライト名を返す.
		/// </summary>
		/// <returns>The sprite name.</returns>
		/// <param name="moncoreData">Moncore data.</param>
		private string AttributeSpriteName(SimJsonAbilityMoncoreBaseData moncoreData){
			// Attack and defense of one element share a sprite; any other id returns an empty
			// name.
			string spriteName = string.Empty;
			switch ((MoncoreType)moncoreData.effect_id) {
			case MoncoreType.AttributeFireAttack:
			case MoncoreType.AttributeFireDefense:
				spriteName = "spr_attribute_fire";
				break;
			case MoncoreType.AttributeWaterAttack:
			case MoncoreType.AttributeWaterDefense:
				spriteName = "spr_attribute_water";
				break;
			case MoncoreType.AttributeWoodAttack:
			case MoncoreType.AttributeWoodDefense:
				spriteName = "spr_attribute_wood";
				break;
			case MoncoreType.AttributeDarkAttack:
			case MoncoreType.AttributeDarkDefense:
				spriteName = "spr_attribute_dark";
				break;
			case MoncoreType.AttributeLightAttack:
			case MoncoreType.AttributeLightDefense:
				spriteName = "spr_attribute_light";
				break;
			default:
				break;
			}
			return spriteName;
		}
		/// <summary>
		/// 同セットの確認.
		/// </summary>
		/// <returns><c>true</c>, if equip moncore set check was equiped, <c>false</c> otherwise.</returns>
		/// <param name="hunterData">Hunter data.</param>
		private bool EquipMoncoreSetCheck(SimJsonHunterData hunterData){
			// Valid only when all four slots have at least one entry, the first entry of each has
			// a nonzero id (zero counts as unequipped), and all four first entries share one
			// monster id.
			if( hunterData.moncoreWeapon == null || hunterData.moncoreWeapon.Length == 0 ){
				return false;
			}
			if( hunterData.moncoreHelmet == null || hunterData.moncoreHelmet.Length == 0 ){
				return false;
			}
			if( hunterData.moncoreArmor == null || hunterData.moncoreArmor.Length == 0 ){
				return false;
			}
			if( hunterData.moncoreGauntlet == null || hunterData.moncoreGauntlet.Length == 0 ){
				return false;
			}
			// 0も解除とする仕様
			if (hunterData.moncoreWeapon [0].id == 0
				|| hunterData.moncoreHelmet[0].id == 0
				|| hunterData.moncoreArmor[0].id == 0
				|| hunterData.moncoreGauntlet[0].id == 0) {
				return false;				
			}
			// ベースデータが全て同じかどうか
			int monId = SimBaseDataUtil.GetBaseData ( hunterData.moncoreWeapon[0] ).monsterId;
			// Only index 0 of each slot is compared; further entries are not checked.
			if( monId != SimBaseDataUtil.GetBaseData ( hunterData.moncoreHelmet[0] ).monsterId ){
				return false;
			}
			if( monId != SimBaseDataUtil.GetBaseData ( hunterData.moncoreArmor[0] ).monsterId ){
				return false;
			}
			if( monId != SimBaseDataUtil.GetBaseData ( hunterData.moncoreGauntlet[0] ).monsterId ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// 総モンコアレベルを返す.
		/// </summary>
		/// <returns>The moncore level.</returns>
		/// <param name="hunterData">Hunter data.</param>
		private int TotalMoncoreLevel(SimJsonHunterData hunterData){
			// Sums moncoreLevel over every entry of all four slot arrays; for example, weapon [3],
			// helmet [2], armor [4, 1] and gauntlet [5] give 15.
			int lv = 0;
			for (int i=0; i < hunterData.moncoreWeapon.Length; i++) {
				lv += hunterData.moncoreWeapon[i].moncoreLevel;
			}
			for (int i=0; i < hunterData.moncoreHelmet.Length; i++) {
				lv += hunterData.moncoreHelmet[i].moncoreLevel;
			}
			for (int i=0; i < hunterData.moncoreArmor.Length; i++) {
				lv += hunterData.moncoreArmor[i].moncoreLevel;
			}
			for (int i=0; i < hunterData.moncoreGauntlet.Length; i++) {
				lv += hunterData.moncoreGauntlet[i].moncoreLevel;
			}
			return lv;
		}
		/// <summary>
		/// 礼装気質系のセットアップ.
		/// </summary>
		private void SetupGearSense(){
			// Only the first potential is shown, and an empty list hides the button.
			if (_moncorePotentialList.Count == 0) {
				_button.gameObject.SetActive (false);
				return;
			}
			_button.gameObject.SetActive (true);
			_button.buttonNo = 0;
			// iconId is zero-padded to eight digits, so 42 loads potential_icon_00000042.png.
			_texLoader.filename = "Assets/DLC/2DTextures/Potential_Icon/potential_icon_" + string.Format ("{0:D8}", _moncorePotentialList[0].iconId) + ".png";
			_label.text = _moncorePotentialList[0].name;
			_labelS.text = _moncorePotentialList[0].name;
			// Stores the shown entry so that callers can read it through potentialBase.
			_potentialBase = _moncorePotentialList[0];
		}
		/// <summary>
		/// モンスター狩猟スキルの設定.
		/// </summary>
		/// <param name="hunterData">Hunter data.</param>
		private void SetupMonsterBurst(SimJsonHunterData hunterData){
			// The burst row is found through the first weapon core's monster, and only its first
			// entry is used.
			SimJsonAbilityMoncoreBaseData[] monster =SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil
				.GetBaseData (hunterData.moncoreWeapon [0]).monsterId, (int)MoncoreType.MoncoreBurst);
			if (monster == null) {
				// モンコア狩猟スキルとして置いてなかったらNull
				_monsterBurstTitleLabel.text = string.Empty;
				_monsterBurstDetileLabel.text = string.Empty;
				return;
			}
			// This lookup only confirms that a gear burst entry exists; the text shown comes from
			// the class passed into SetupParameter.
			SimJsonGearBurstBaseData data = SimBaseDataUtil.GetGearBurstBaseData (monster [0].effect_id);
			if (data == null) {
				// 狩猟スキルを呼んでいないとNull
				_monsterBurstTitleLabel.text = string.Empty;
				_monsterBurstDetileLabel.text = string.Empty;
				return;
			}
			// 引数を元に上に書き込み設定が終わっていないなら仕様上ありえないのでそのまま返し
			if( moncoreBurstClass == null ){
				return;
			}
			// モンスター狩猟スキルが設定されているならラベルに設定
			_monsterBurstTitleLabel.text = moncoreBurstClass.name;
			_monsterBurstDetileLabel.text = _moncoreBurstClass.detail;
		}
		/// <summary>
		/// モンスター狩猟スキルの設定.
		/// </summary>
		/// <param name="gearData">Gear data.</param>
		private void SetupMonsterBurst(SimJsonGearData gearData){
			// The gear overload builds the burst text itself from the monster's burst row instead
			// of using a supplied class.
			SimJsonAbilityMoncoreBaseData[] monster = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.
				GetBaseData(gearData).monsterId, (int)MoncoreType.MoncoreBurst);
			// A null result clears both labels; from here on only monster[0] is read.
			if (monster == null) {
				//モンスター狩猟スキルがおいていないのでNull
				_monsterBurstTitleLabel.text = string.Empty;
				_monsterBurstDetileLabel.text = string.Empty;
				return;
			};
			// 狩猟スキルとしてじゃなくてモンコア狩猟スキルとして設定するため　
			int totalLv = (int)SimMoncoreUtil.CalcEffectValue(monster[0].level_max, monster[0].effect1_min,
				monster[0].effect1_max, monster[0].level_max, monster[0].level_curve );
			// The value is computed at level_max and replaces '[arg effectNo]' in the row's
			// detail; the monster base data supplies the monster name.
			SimJsonMonsterBaseData _sjmbData = SimBaseDataUtil.GetMonsterBaseData (monster [0].monsterId);
			//Jsonから出てくるデータを仲介して入れてやる
			GearBurstBaseNameClass moncoreBurst = new GearBurstBaseNameClass ();
			moncoreBurst.burstId = monster [0].effect_id;
			moncoreBurst.name = monster [0].name;
			moncoreBurst.monsterName = _sjmbData.name;
			moncoreBurst.detail = monster [0].detail.Replace( "[arg "+monster[0].effectNo+"]",totalLv.ToString());
			_monsterBurstTitleLabel.text = moncoreBurst.name;
			_monsterBurstDetileLabel.text = moncoreBurst.detail;
		}
		/// <summary>
		/// 固有の設定.
		/// </summary>
		private void SetupMoncoreAbility(){
			// Shows the first ability only; an empty list clears both labels.
			if (_moncoreAbilityList.Count == 0) {
				_moncoreAbilityTitleLabel.text = string.Empty;
				_moncoreAbilityDetileLabel.text = string.Empty;
				return;
			}
			_moncoreAbilityTitleLabel.text = _moncoreAbilityList[0].name;
			_moncoreAbilityDetileLabel.text = _moncoreAbilityList[0].detail;
		}
	}
	/// <summary>
	/// モンコア属性強化力データ.
	/// </summary>
	/// <remarks>ソートしたほうが実装しやすそうなので一応クラス化.</remarks>
	public class MoncoreAttributeData
	{	
		/// <summary>
		/// 最大パラメータ.
		/// </summary>
		public float maxParam;
		/// <summary>
		/// パラメータタイプ.
		/// </summary>
		public int type;
		/// <summary>
		/// モンコアのベースデータ.
		/// </summary>
		public SimJsonAbilityMoncoreBaseData moncoreBaseData;
	}
	/// <summary>
	/// モンコアのベースデータ種別 (GetMoncoreBaseData の type) と効果ID (effect_id、GameDef の値).
	/// </summary>
	public enum MoncoreType
	{
		/// <summary>
		/// The first four values are categories passed as the type argument of GetMoncoreBaseData;
		/// the rest are effect_id values compared against base data rows.
		/// </summary>
		MoncoreAbility			= GameDef.MONCORE_EFFECT_ABILITY,
		MoncorePotential		= GameDef.MONCORE_EFFECT_GEAR_POTENTIAL,
		MoncoreBurst			= GameDef.MONCORE_EFFECT_MONSTERBURST,
		MoncoreStatus			= GameDef.MONCORE_EFFECT_BUFFSTATUS,

		Atk						= GameDef.MONCORE_EFFECT_STATUS_UP_ATTACK,
		Hp						= GameDef.MONCORE_EFFECT_STATUS_UP_HP,
		AttributeFireAttack		= GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_ATTACK,
		AttributeWaterAttack	= GameDef.MONCORE_EFFECT_STATUS_UP_WATER_ATTACK,
		AttributeWoodAttack		= GameDef.MONCORE_EFFECT_STATUS_UP_WOOD_ATTACK,
		AttributeDarkAttack		= GameDef.MONCORE_EFFECT_STATUS_UP_DARK_ATTACK,
		AttributeLightAttack	= GameDef.MONCORE_EFFECT_STATUS_UP_LIGHT_ATTACK,
		AttributeFireDefense	= GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_DEFENSE,
		AttributeWaterDefense	= GameDef.MONCORE_EFFECT_STATUS_UP_WATER_DEFENSE,
		AttributeWoodDefense	= GameDef.MONCORE_EFFECT_STATUS_UP_WOOD_DEFENSE,
		AttributeDarkDefense	= GameDef.MONCORE_EFFECT_STATUS_UP_DARK_DEFENSE,
		AttributeLightDefense	= GameDef.MONCORE_EFFECT_STATUS_UP_LIGHT_DEFENSE,
		/// <summary>
		/// These aliases mark the start of each elemental block, and together with EquipMax they
		/// bound the half-open ranges tested in SetupParameter, so the five attack values and then
		/// the five defense values must stay consecutive.
		/// </summary>
		AttributeAttack			= AttributeFireAttack,		// 属性攻撃の先頭
		AttributeDefense		= AttributeFireDefense,		// 属性防御の先頭
		/// <summary>
		/// One past the light defense value, this is the exclusive upper bound of the defense
		/// range.
		/// </summary>
		EquipMax				= AttributeLightDefense + 1,
	}
}
