/*
 * Shows the detail of one monster skill as a dialog sequence. cmdEntry loads the prefab,
 * instantiates it centred in the chosen panel, passes it the skill data, then waits until the
 * panel reports isDone before ending. OnDestroy destroys the instance and unloads what was loaded.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
  // 技の詳細ダイアログ
  public class SimMonsterSkillDetailDialog : SysSequenceBase
  {
    /// <summary>
    /// Num sizes requests_ and bounds every loop, and each value indexes ResourceNames, so a new
    /// value needs a matching path.
    /// </summary>
    enum ResourceType
    {
      Dialog = 0,

      Num,
    }

    SysResourceRequest[]  requests_   = null;
    SimUIMonsterSkillDetail detail_   = null;
    SimJsonMonsterSkillData skillData_ = null;
    SysUIPanelId          panelId_    = SysUIPanelId.None;

    private string[] ResourceNames = new string[]
                                                {
                                                  "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillDetail.prefab",
                                                };

    public SimMonsterSkillDetailDialog( SimJsonMonsterSkillData skillData,
                                        SysUIPanelId            panelId  = SysUIPanelId.Dialog )
    : base()
    {
      skillData_ = skillData;
      panelId_   = panelId;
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

        detail_ = SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, requests_[ (int)ResourceType.Dialog ].prefab ).GetComponent<SimUIMonsterSkillDetail>();
        detail_.Setup( skillData_ );

        ++phase;
        break;

      case 2:
        if( detail_.isDone == false )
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
    /// Destroys the instance, then unloads each request; the null checks skip whatever entry never
    /// created.
    /// </summary>
    protected void release_()
    {
      if( detail_ != null )
      {
        GameObject.Destroy( detail_.gameObject );
        detail_ = null;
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
