/*
 * Shows one gem as an icon. Setup looks up the gem's base data by id, chooses the frame sprite and
 * the monster and base textures from its rarity and type, and can show how many of the gem remain.
 * The number and isNew setters push their values straight to the label and the "new" sprite, so
 * Setup assigns them again after loading art. Every frame, Update pulses the alpha of the "new"
 * sprite.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGemIcon : MonoBehaviour
	{
		private bool isNew_ = false;
		private int number_ = -1;
		private SimJsonGemBaseData gemBaseData_;

		private float AlphaRangeNew = 0.8f;
		private float AlphaMinNew = 0.1f;
		private float AlphaMaxNew = 1.0f;

		[SerializeField]
		private SimUIButton _button;
		public SimUIButton button { get { return _button; } }

		[SerializeField]
		private UISprite _spriteFrame;
		[SerializeField]
		private UISprite _spriteNew;

		[SerializeField]
		private UITexture _texMonster;
		[SerializeField]
		private SimUITextureLoader _texLoaderMonster;

		[SerializeField]
		private UITexture _texBase;
		[SerializeField]
		private SimUITextureLoader _texLoaderBase;

		[SerializeField]
		private UILabel _labelNumber;

		[SerializeField]
		private UISprite _spriteSpecial;

		/// <summary>
		/// Any value of zero or less, including the -1 used for "no count", hides the label, but
		/// the text is still rewritten.
		/// </summary>
		public int number
		{
			get { return number_; }
			set
			{
				number_ = value;
				_labelNumber.gameObject.SetActive(value > 0);
				_labelNumber.text = "×" + value.ToString();
			}
		}
		public bool isNew
		{
			get { return isNew_; }
			set
			{
				isNew_ = value;
				_spriteNew.enabled = value;
			}
		}

		public SimJsonGemBaseData gemBaseData
		{
			get { return gemBaseData_; }
		}

		/// <summary>
		/// Returns the icon to a blank state: the count label is hidden through -1, the new mark is
		/// off, and the button is shown, enabled, not dimmed and has its collider active.
		/// </summary>
		public void Initialize()
		{
			number = -1;
			isNew = false;
			button.isEnable = button.isDisplay = true;
			button.isDim = false;
			button.disableCollider = false;
		}

		public void Setup(SimJsonGemData gemData, bool numberView)
		{
			Setup(gemData.id);

			// Counts how many entries of strengthParameter.materialGem carry this gem's id and
			// subtracts them from num. For example, num 5 with two matching entries shows ×3.
			if (numberView)
			{
				int tmp = 0;
				if (SimParamManager.strengthParameter != null)
				{
					for (int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++)
					{
						if (SimParamManager.strengthParameter.materialGem[i] != null && gemData.id == SimParamManager.strengthParameter.materialGem[i].id)
						{
							tmp++;
						}
					}
				}
				number = gemData.num - tmp;
			}
			else
			{
				number = -1;
			}
		}

		public void Setup(int gemId)
		{
			// If there is no base data for the id, the method returns before any sprite or texture
			// changes, so the previous art stays.
			gemBaseData_ = SimBaseDataUtil.GetGemBaseData(gemId);
			if (gemBaseData_ == null) return;

			_spriteFrame.spriteName = "spr_icon_gem_frame_0" + gemBaseData_.rarity;

			if (gemBaseData.type != 7)
			{
				// Type 12 gives mo_0001200.png. Type 7 takes its number from the gear base id of
				// monsterId instead.
				_texLoaderMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", gemBaseData.type * 100);
			}
			else
			{
				_texLoaderMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimHunterUtil.GetGearBaseId(gemBaseData.monsterId));
			}

			// Rarity 3 gives spr_icon_monster_base_03.png.
			_texLoaderBase.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Default/spr_icon_monster_base_{0:D2}.png", gemBaseData_.rarity);

			// These self-assignments run the setters again, so the new sprite and the count label
			// match the stored state.
			isNew = isNew;
			number = number_;
		}

		private void Update()
		{			
			updateNew_();
		}

		private void updateNew_()
		{
			// Triangle wave with a 1.6 s period. At t = 2.0, modTime is 1.25 and time is 0.4, so
			// alpha = 0.9 * 0.5 + 0.1 = 0.55. At t = 2.8, time is 1.2, mirrored to 0.4, which
			// gives the same 0.55.
			float timeRangeNew = AlphaRangeNew * 2.0f;

			float modTime = SysTime.realtimeSinceStartup / timeRangeNew;
			float time = SysTime.realtimeSinceStartup - (int)modTime * timeRangeNew;

			if (time > AlphaRangeNew) {
				time = 2.0f * AlphaRangeNew - time;
			}

			float alpha = (AlphaMaxNew - AlphaMinNew) * (time / AlphaRangeNew) + AlphaMinNew;

			Color color = _spriteNew.color;
			color.a = alpha;
			_spriteNew.color = color;
		}
	}
}
