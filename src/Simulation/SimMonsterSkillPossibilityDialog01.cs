/*
 * Opens the skill possibility window for one gear id as a dialog sequence. cmdEntry loads the
 * single prefab, instantiates it centred in the dialog panel, hands it the gear id and ends once
 * the window reports isDone. OnDestroy destroys the instance and unloads the assets.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
  public class SimMonsterSkillPossibilityDialog01 : SysSequenceBase
  {
    /// <summary>
    /// Num sizes requests_ and bounds the loops; each value indexes ResourceNames.
    /// </summary>
    enum ResourceType
    {
      Dialog = 0,

      Num,
    }

    SysResourceRequest[]      requests_ = null;
    SimUIMonsterSkillPossibilityWindow01 dialog_   = null;

    private string[] ResourceNames = new string[]
                                                {
                                                  "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillPossibilityWindow01.prefab",
                                                };

    int gearId_ = 0;

    /// <summary>
    /// Fixed to the dialog panel; the constructor takes only the gear id.
    /// </summary>
    SysUIPanelId panelId_ = SysUIPanelId.Dialog;

    public SimMonsterSkillPossibilityDialog01( int gearId )
    : base()
    {
      gearId_ = gearId;
    }

    protected override void cmdEntry()
    {
      switch( phase )
      {
      case 0:
        requests_ = new DRAROTEC.SysResourceRequest[(int)(ResourceType.Num)];

        for( int i = 0; i < (int)ResourceType.Num; ++i )
        {
          requests_[i] = SysResourceLoader.Load( ResourceNames[i] );
        }

        ++phase;
        break;

      case 1:
        for( int i = 0; i < (int)ResourceType.Num; ++i )
        {
          // Returns while any load is pending; the next call checks again.
          if( requests_[i].isDone == false )
          {
            return;
          }
        }

        dialog_ = SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, requests_[ (int)ResourceType.Dialog ].prefab ).GetComponent<SimUIMonsterSkillPossibilityWindow01>();
        dialog_.Setup( gearId_ );

        ++phase;
        break;

      case 2:
        if( dialog_.isDone == false )
        {
          break;
        }

        Done();
        break;
      }
    }

    protected override void OnDestroy()
    {
      release_();
      base.OnDestroy();
    }

    /// <summary>
    /// The null checks skip whatever entry never created; the instance is destroyed before its
    /// assets are unloaded.
    /// </summary>
    protected void release_()
    {
      if( dialog_ != null )
      {
        GameObject.Destroy( dialog_.gameObject );
        dialog_ = null;
      }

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
