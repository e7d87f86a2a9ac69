/*
 * Loads the simulation's resident files and the Bgm and Sim audio cue files while a loading lock
 * is held, then polls on each call until all three report ready before unlocking and finishing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>シミュレーション常駐ファイル読み込みシーケンス.</summary>
	public class SimSeqLoadResidentFile : SysSequenceBase
	{
		//ロードアクセス.
		private SimLoadingAccess loading_ = new SimLoadingAccess(false);
		
		//コンストラクタ.
		public SimSeqLoadResidentFile() : base()
		{
		}
		
		//シーケンス完全に終了するときに呼ばれます.
		protected override void OnDestroy()
		{
			// Unlock is also called here so that ending the sequence before phase 1 finishes does
			// not leave the lock held.
			loading_.Unlock();
			base.OnDestroy();
		}
		
		//コマンド実行.
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				loading_.Lock(false);
				
				SimResourceManager.LoadResidentFile();
				SysAudioClipManager.SetupAcbFile("Bgm");
				SysAudioClipManager.SetupAcbFile("Sim");
				phase++;
				break;
			case 1:
				if (!SimResourceManager.isLoaded) break;
				if (!SysAudioClipManager.IsReadyAcbFile("Bgm")) break;
				if (!SysAudioClipManager.IsReadyAcbFile("Sim")) break;
				
				loading_.Unlock();
				
				Done();
				break;
			}
		}
	}
}
