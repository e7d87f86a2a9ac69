/*
 * Shows the license as an extra cell inside the common confirm dialog. It loads the license
 * prefab, instantiates it on the Dialog panel and adds it as a cell. It then hands control to the
 * base dialog's state machine and ends with the value that returns. The base class keeps its own
 * private resource names and requests, so the ones here sit beside them and do not replace them.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqLicenseDialog : SimSeqCommonDialog
	{
		private enum ResourceType
		{
			Cell = 0,
			Num
		}
		
		private string[] ResourceNames = {
			"Assets/Common Assets/Interfaces/Prefabs/License/License.prefab",
		};

		private SysResourceRequest[]	requests_		= null;

		// コンストラクタ
		public SimSeqLicenseDialog()
			: 
			
		base( SimDialogButtonInfo.Confirm )
		{
		}

		// デストラクタ相当
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		// シーケンスコマンド
		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[ i ]	= SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
				}
				phase++;
				break;

			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( !requests_[ i ].isDone )	return;	//	まだ終了していない
				}

				SimUICell	license	= SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.Cell ].prefab ).GetComponent<SimUICell>();
				AddCell( license );

				// The base cmdEntry then runs as a command of this sequence, and phase 2 reads its
				// outcome from lastRequest.result.
				SelfCommand( base.cmdEntry );	//　処理を全部返します

				phase++;
				break;

			case 2:
				Done( lastRequest.result );
				break;
			}
		}

		// リソースを解放する
		private void release_()
		{
		}


	}
}
