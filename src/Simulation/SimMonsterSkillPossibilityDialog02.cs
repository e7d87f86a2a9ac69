/*
 * Shows a modal window for one bred monster as a sequence driven by cmdEntry, whose phase counter
 * advances one step at a time. Phase 0 starts asynchronous loads of every listed prefab. Phase 1
 * waits for all of them, instantiates the window on panelId_ and passes it breedData_. Phase 2
 * waits for the window's isDone before calling Done. OnDestroy calls release_, which destroys the
 * window object and unloads each request.
 */
using UnityEngine;

namespace Simulation
{
	public class SimMonsterSkillPossibilityDialog02 : DRAROTEC.SysSequenceBase
	{
		private DRAROTEC.SysResourceRequest[] requests_;
		/// <summary>
		/// Indexed by ResourceType, so each path's position must match its enum value; Num equals
		/// the number of paths, here one.
		/// </summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillPossibilityWindow02.prefab",
		};

		private enum ResourceType
		{
			Dialog,
			Num,
		}

		public SimMonsterSkillPossibilityDialog02(SimJsonBreedMonsterData breedData)
		{
			breedData_ = breedData;
		}

		protected override void cmdEntry()
		{
			switch (phase)
			{
				case 0:
					{
						// Only phase 0 creates requests_; release_ checks it for null, so if
						// OnDestroy runs before phase 0 the unload step is skipped.
						requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];

						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
						}

						++phase;
					}
					break;

				case 1:
					{
						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							// Returning leaves phase at 1, so this check repeats on the next call
							// until every request is done.
							if (! requests_[i].isDone)
							{
								return;
							}
						}

						dialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUIMonsterSkillPossibilityWindow02>();
						dialog_.Setup(breedData_);

						++phase;
					}
					break;

				case 2:
					{
                        // Empty branch: the sequence idles here on each call until the window sets
                        // isDone.
                        if (! dialog_.isDone)
                        {
                        }
                        else
                        {
						    Done();
                        }
                    }
					break;
            }
        }

        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        // 解放.
        protected void release_()
        {
            if (dialog_ != null)
            {
                GameObject.Destroy(dialog_.gameObject);
                dialog_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }

        // 使用パネルID.
        private DRAROTEC.SysUIPanelId panelId_ = DRAROTEC.SysUIPanelId.Dialog;
        // 個体ステータス.
        private SimUIMonsterSkillPossibilityWindow02 dialog_;
        // 個体資料.
        private SimJsonBreedMonsterData breedData_;
    }
}
