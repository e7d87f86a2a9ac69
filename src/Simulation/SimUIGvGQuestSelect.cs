/*
 * Sets up the GvG quest selection. It takes each quest slot's button, fills the attribute, rate
 * and GP labels from the matching quest entry, and draws the guild's GP gauge. Every frame, Update
 * refreshes the third slot, whose button and remaining-time label depend on that quest being open
 * and on the guild home's heatTime being positive.
 */
using System;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGvGQuestSelect : MonoBehaviour
	{
		SimUIButton[]			buttons_ = null;
		SimJsonGvGQuestList		jsonData_ = null;

		[Serializable]
		class QuestInfo
		{
			public SimUIButton		_button = null;
			public UILabel			_labelAttribute = null;
			public UILabel			_labelRate = null;
			public UILabel			_labelGp = null;
			public GameObject		_goClosed = null;
			public UILabel			_labelTime = null;
		}
		[SerializeField] SimUIButton			_buttonCancel = null;
		[SerializeField] Animation				_anime = null;
		[SerializeField] UISprite				_spriteGp = null;
		[SerializeField] UILabel				_labelGp = null;
		[SerializeField] QuestInfo[]			_questInfos = null;

		public SimUIButton[] buttons { get { return buttons_; } }
		public SimUIButton buttonCancel { get { return _buttonCancel; } }
		public Animation anime { get { return _anime; } }

		public void Setup( SimJsonGvGQuestList jsonData )
		{
			jsonData_ = jsonData;

			// Buttons are collected in slot order, so button index i is quest slot i.
			buttons_ = _questInfos.Select( p => p._button ).ToArray();

			int gp = SimParamManager.jsonGuildHome.gvgOpen.gp;
			int maxGp = SimParamManager.jsonGuildHome.gvgOpen.maxGp;

			// With gp 30 and maxGp 120, a quarter of the gauge is filled and the label shows
			// "30/120".
			_spriteGp.fillAmount = (float)gp/(float)maxGp;
			_labelGp.text = "{0}/{1}".FormatString( gp, maxGp );

			// jsonData.quest needs at least as many entries as there are slots, since slot i reads
			// quest[i].
			for ( int i=0; i<_questInfos.Length; ++i ) {
				var ui = _questInfos[i];
				var data = jsonData.quest[i];
				var baseData = SimBaseDataUtil.GetQuestBaseData( data.questId );
				// When no base data exists, the attribute label is left as it was.
				if ( baseData != null ) {
					SimQuestUtil.SetAttribute( ui._labelAttribute, baseData.property );
				}
				ui._labelRate.text = SysTextData.GetText( "guild_quest_rate_unit", data.rate.ToString() );
				ui._labelGp.text = data.gp.ToString();
			}

			udpateHeatTime_();
		}

		void Update()
		{
			udpateHeatTime_();
		}
		void udpateHeatTime_()
		{
			// Index 2 alone is gated by heatTime; jsonData_ must already be stored by Setup before
			// Update reaches this.
			var ui = _questInfos[2];
			var data = jsonData_.quest[2];
			
			ui._button.isEnable = data.open && ( SimParamManager.jsonGuildHome.gvgOpen.heatTime > 0 );
			// The time label shows only while the button is enabled.
			ui._labelTime.enabled = ui._button.isEnable;
			if ( ui._labelTime.enabled ) {
				ui._labelTime.text = SysTextData.GetText( "guild_quest_open_time", SimTimeUtil.GetTimeString( SimParamManager.jsonGuildHome.gvgOpen.heatTime, false ) );
			}
		}
	}
}
