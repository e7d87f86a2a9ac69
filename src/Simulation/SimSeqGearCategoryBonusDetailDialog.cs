/*
 * Shows the gear category bonus detail dialog for a set of hunters. cmdEntry sends the weapon,
 * helmet, armor and gauntlet unique ids of every hunter in one request, and stops without a dialog
 * if the request fails. Otherwise it loads the dialog prefab, instantiates it on the Dialog panel,
 * fills it from the response, and waits until the dialog sets isDone. OnDestroy destroys the
 * dialog and unloads the loaded assets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqGearCategoryBonusDetailDialog : SysSequenceBase
	{
		private enum ResourceType
		{
			Dialog,

			Num,
		};

		private SysResourceRequest[] requests_ = null;

		private SimUIGearCategoryBonusDetail dialog_ = null;

		private SimJsonHunterData[] hunterDatas_ = null;

		private SimSeqHttpRequestGearCategoryBonus gearCategoryBonusRequest_ = null;

		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/GearBonus/SimGearCategoryBonusDetail.prefab",
		};

		public SimSeqGearCategoryBonusDetailDialog( SimJsonHunterData[] hunterDatas )
		{
			hunterDatas_ = hunterDatas;
		}

		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				phase = 0;

				// Four ids per hunter, in a fixed order. Example: two hunters give eight ids
				// joined as "w1,h1,a1,g1,w2,h2,a2,g2". An empty hunter array sends an empty
				// string.
				var ids = new List<long>();
				foreach( var hunterData in hunterDatas_ )
				{
					ids.Add( hunterData.weapon.uniqueId );
					ids.Add( hunterData.helmet.uniqueId );
					ids.Add( hunterData.armor.uniqueId );
					ids.Add( hunterData.gauntlet.uniqueId );
				}
				gearCategoryBonusRequest_ = new SimSeqHttpRequestGearCategoryBonus() { 
					equip = string.Join( ",", ids.Select( p => p.ToString() ).ToArray() )
				};
				WaitSequence( gearCategoryBonusRequest_ );
				++phase;
				break;

			case 1:
				if ( SimHttpUtil.IsFail( gearCategoryBonusRequest_.request ) )
				{
					Done();
					break;
				}
				// Falls straight into loading in the same call; case 100 resets the phase because
				// it is entered by goto.
				goto case 100;

			case 100:
				phase = 100;

				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i] = SysResourceLoader.Load( ResourceNames[i] , SysResourceLoadType.Async, false );
				}
				++phase;
				break;

			case 101: // 生成
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( requests_[i].isDone == false ) { return; }
				}

				dialog_ = SysUIPanelManager
					.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab )
					.GetComponent<SimUIGearCategoryBonusDetail>();
				dialog_.Setup( gearCategoryBonusRequest_.jsonResult );
				++phase;
				break;

			case 102: // 待ち
				// The dialog sets isDone after its close animation, when OK or Escape was pressed.
				if ( dialog_.isDone == false ) { break; }
				Done();
				break;
			}
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			if ( dialog_ != null )
			{
				Object.Destroy( dialog_.gameObject );
				dialog_ = null;
			}
			// requests_ stays null if the HTTP request failed, so nothing is unloaded in that
			// case.
			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
