/*
 * Unity component whose Update applies saved display settings, starts a SimSeqTitleRoot sequence,
 * waits for that sequence's request to complete, then destroys it and idles in phase 2.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Simulation
{
	public class SimTitleRoot : MonoBehaviour
	{
		private int phase_;
		private SysSequenceBase root_;
		
		void OnDestroy()
		{
			if( root_ != null )
			{
				root_.Destroy();
				root_ = null;
			}
		}
		
		void Update()
		{
			switch( phase_ )
			{
				case 0:
				{
					phase_ = 0;

					// Frame rate defaults to 60 when DefaultFrameRate is not saved; each battle
					// flag below is true for any nonzero saved value.
					int targetFrameRate = SysGlobalSaveData.GetInt("DefaultFrameRate", 60);
					Application.targetFrameRate = targetFrameRate;
					Time.timeScale = 1f;
					
					SysUIPanelManager.clearFlags = CameraClearFlags.Nothing;

                    var battleContext = BattleContext.Instance;
                    battleContext.HideHunterEffectExceptSelf = (SysGlobalSaveData.GetInt("HideHunterEffectExceptSelf") == 0)?false:true;
                    battleContext.HideGearBurstCutin = (SysGlobalSaveData.GetInt("HideGearBurstCutin") == 0) ? false : true;
                    battleContext.HideGearUpDownEffect = (SysGlobalSaveData.GetInt("HideGearUpDownEffect") == 0) ? false : true;
					
					root_ = new SimSeqTitleRoot();
				}
				goto case 1;
				
				case 1:
				{
					phase_ = 1;
										
					// Polled every frame until the request is done; OnDestroy releases root_ if
					// the object goes away first.
					if( root_.request.isDone == false )
					{
						return;
					}
					
					root_.Destroy();
					root_ = null;
				}
				goto case 2;
				
				case 2:
				{
					phase_ = 2;
				}
				break;
			}
		}
	}
}
