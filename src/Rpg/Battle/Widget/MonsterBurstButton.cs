/*
 * Shows a single monster's icon on a burst button, loaded asynchronously, together with a
 * remaining/limit counter. Setting RemainNum refreshes the label but setting LimitNum does not, so
 * set LimitNum before RemainNum.
 */
using UnityEngine;
using System.Collections;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle.Widget
{
	public class MonsterBurstButton : MonoBehaviour
	{
		[SerializeField] UISprite bg = null;
		[SerializeField] UISprite frame = null;
		[SerializeField] UITexture icon = null;
		[SerializeField] UITexture spIcon = null;
		[SerializeField] Texture2D defaultTexture = null;
		[SerializeField] UILabel limitNumLabel = null;


		public int RemainNum
		{
			set { remainNum_ = value; UpdateLimitLabel(); }
			get { return remainNum_; }
		}
		private int remainNum_;

		public int LimitNum
		{
			set { limitxNum_ = value; }
			get { return limitxNum_; }
		}
		private int limitxNum_;


		static readonly Tuple<string, string>[] spriteNameTable = new Tuple<string, string>[]
		{
			new Tuple<string, string>("spr_gear_burst_bg_1", "spr_gear_burst_frame_1"),
			new Tuple<string, string>("spr_gear_burst_bg_2", "spr_gear_burst_frame_2"),
			new Tuple<string, string>("spr_gear_burst_bg_3", "spr_gear_burst_frame_3"),
			new Tuple<string, string>("spr_gear_burst_bg_4", "spr_gear_burst_frame_4"),
			new Tuple<string, string>("spr_gear_burst_bg_5", "spr_gear_burst_frame_5"),
		};

		//モンスター1体
		public void Setup(int monsterId)
		{
			// Keeps the last seven digits, padded: 10000123 gives mo_0000123.png.
			int gid = monsterId % 10000000;
			string path = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", gid);
			StartCoroutine(SetupIcon(path));
		}

		private IEnumerator SetupIcon(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				DRAROTEC.SysDebug.Log("Load GearBurst Icon : " + path);
				DRAROTEC.SysResourceRequest request = DRAROTEC.SysResourceLoader.LoadAsync(path);
				// Polls once per frame. On failure, or if the asset is not a Texture, the icons
				// keep whatever texture they already had.
				while (request.isBusy)
				{
					yield return null;
				}
				if (request.isDone)
				{
					Texture texture = request.asset as Texture;
					if (texture != null)
					{
						DRAROTEC.SysDebug.Log("Success : " + path);
						if (icon != null)
						{
							DRAROTEC.SysDebug.Log("Set Icon!");
							icon.mainTexture = texture;
						}
						if (spIcon != null)
						{
							DRAROTEC.SysDebug.Log("Set SpIcon!");
							spIcon.mainTexture = texture;
						}
					}
					else
					{
						DRAROTEC.SysDebug.Log("Failure : " + path);
					}
				}
			}
		}

		private void UpdateLimitLabel()
		{
			// A limit of 0 or less shows ∞. Otherwise RemainNum 2 with LimitNum 5 shows 2/5.
			// limitNumLabel is not null-checked.
			if (LimitNum > 0)
			{
				limitNumLabel.text = string.Format("{0}/{1}", RemainNum, LimitNum);
			}
			else
			{
				limitNumLabel.text = "∞";
			}

		}
	}
}
