/*
 * Sets a burst button's background and frame sprites from a table indexed by rarity and shows a
 * default texture on both icons. It then loads the gear's icon asynchronously and swaps it in if
 * the load succeeds. Setup starts a coroutine, so the component must be active for the icon to
 * load.
 */
using UnityEngine;
using System.Collections;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle.Widget
{
	public class GearBurstButton : MonoBehaviour
	{
		[SerializeField] UISprite bg = null;
		[SerializeField] UISprite frame = null;
		[SerializeField] UITexture icon = null;
		[SerializeField] UITexture spIcon = null;
		[SerializeField] Texture2D defaultTexture = null;

		/// <summary>
		/// Background and frame sprite name pairs; row rarity minus one.
		/// </summary>
		static readonly Tuple<string, string>[] spriteNameTable = new Tuple<string, string>[]
		{
			new Tuple<string, string>("spr_gear_burst_bg_1", "spr_gear_burst_frame_1"),
			new Tuple<string, string>("spr_gear_burst_bg_2", "spr_gear_burst_frame_2"),
			new Tuple<string, string>("spr_gear_burst_bg_3", "spr_gear_burst_frame_3"),
			new Tuple<string, string>("spr_gear_burst_bg_4", "spr_gear_burst_frame_4"),
			new Tuple<string, string>("spr_gear_burst_bg_5", "spr_gear_burst_frame_5"),
			new Tuple<string, string>("spr_gear_burst_bg_5", "spr_gear_burst_frame_5"),
			new Tuple<string, string>("spr_gear_burst_bg_5", "spr_gear_burst_frame_7"),
		};

		public void Setup(int gearId, int rarity)
		{
			// Rarity is clamped to 1..7 before subtracting one, so rarity 0 uses row 0 and rarity
			// 9 uses row 6.
			int no = Mathf.Clamp(rarity, 1, spriteNameTable.Length) - 1;
			if (bg != null)
			{
				bg.spriteName = spriteNameTable[no].Value1;
			}
			if (frame != null)
			{
				frame.spriteName = spriteNameTable[no].Value2;
			}
			if (icon != null)
			{
				icon.mainTexture = defaultTexture;
			}
			if (spIcon != null)
			{
				spIcon.mainTexture = defaultTexture;
				// The special icon is shown only for rarity 6 and above.
				spIcon.gameObject.SetActive(rarity >= 6);
			}

			// Keeps the last seven decimal digits and pads them to seven: gearId 12345678 gives
			// mo_2345678.png.
			int gid = gearId % 10000000;
			string path = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", gid);
			StartCoroutine(SetupIcon(path));
		}

		private IEnumerator SetupIcon(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				DRAROTEC.SysDebug.Log("Load GearBurst Icon : " + path);
				DRAROTEC.SysResourceRequest request = DRAROTEC.SysResourceLoader.LoadAsync(path);
				// Waits one frame at a time until the loader is no longer busy. On failure, or if
				// the asset is not a Texture, the default texture stays.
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
	}
}
