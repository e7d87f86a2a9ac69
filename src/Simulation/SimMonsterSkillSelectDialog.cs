/*
 * Shows the skill-setting window for a bred monster as a phased sequence. Phase 0 starts async
 * loads of the listed prefabs. Phase 1 waits for all of them, instantiates the window centered on
 * the Dialog panel and hands it breedData_ and onChange_. Phase 2 waits for the window's isDone
 * and then calls Done. The callback is only forwarded; this class never invokes it. OnDestroy
 * calls release_, which destroys the window and unloads each request.
 */
using UnityEngine;

namespace Simulation
{
	public class SimMonsterSkillSelectDialog : DRAROTEC.SysSequenceBase
	{
		private DRAROTEC.SysResourceRequest[] requests_;
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillSetWindow.prefab",
		};

		private enum ResourceType
		{
			Dialog,
			Num,
		}

		/// <summary>
		/// onChange is stored unchanged and passed to the window in phase 1; a null value is passed
		/// through without a check.
		/// </summary>
		public SimMonsterSkillSelectDialog(SimJsonBreedMonsterData breedData, System.Action<SimJsonBreedMonsterData> onChange)
		{
			breedData_ = breedData;
			onChange_ = onChange;
		}

		protected override void cmdEntry()
		{
			switch (phase)
			{
				case 0:
					{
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
						// Any unfinished request makes cmdEntry return with phase still 1, so
						// loading is polled on each call.
						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							if (! requests_[i].isDone)
							{
								return;
							}
						}

						skillSelect_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUIMonsterSkillSelect>();
						skillSelect_.Setup(breedData_, onChange_);

						++phase;
					}
					break;

				case 2:
					{
                        if (!skillSelect_.isDone)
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
            if (skillSelect_ != null)
            {
                GameObject.Destroy(skillSelect_.gameObject);
                skillSelect_ = null;
            }

            if (requests_ != null)
            {
                // Num is 1, so this unloads the single window prefab; the window object has
                // already been destroyed above.
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }

        private SimUIMonsterSkillSelect skillSelect_;
        private SimJsonBreedMonsterData breedData_;
        private System.Action<SimJsonBreedMonsterData> onChange_;
    }
}
