/*
 * Edits the eight profile comments (home, helper, friend, guild, and the battle, pinch, burst and
 * down lines) through paired UIInput fields. Setup must run first: it builds the inputs_ and
 * originals_ arrays, fills each input from the profile and attaches a length watcher that records
 * any excess in overCharacter. setInputShort, isChangeComment and setInputCollider then walk the
 * same arrays. If Setup has not run, the arrays are null and those calls fail.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// プロフィールのひとこと編集（ホーム・ヘルパー・フレンド・ギルド・戦闘中の４場面）
	/// Typing past _maxCharacter sets overCharacter (the excess); setInputShort cuts every
	/// comment back to the limit before they are sent.
	/// </summary>
	public class SimOptionProfileComment : MonoBehaviour
	{
		[SerializeField]
		private UIInput _inputHome;
		[SerializeField]
		private UIInput _inputHelper;
		[SerializeField]
		private UIInput _inputFriend;
		[SerializeField]
		private UIInput _inputGuild;
		[SerializeField]
		private UIInput _inputBattle;
		[SerializeField]
		private UIInput _inputPinch;
		[SerializeField]
		private UIInput _inputBurst;
		[SerializeField]
		private UIInput _inputDown;
		/// <summary>
		/// The limit is compared against string Length, which counts UTF-16 code units rather than
		/// visible glyphs.
		/// </summary>
		[SerializeField]
		private int _maxCharacter = 40;

		/// <summary>
		/// inputs_ and originals_ are parallel arrays: entry i of originals_ is the profile text
		/// that inputs_[i] was filled with.
		/// </summary>
		private UIInput[] inputs_;
		private string[] originals_;

		public UILabel labelHome { get { return _inputHome.label; } }
		public UILabel labelHelper { get { return _inputHelper.label; } }
		public UILabel labelFriend { get { return _inputFriend.label; } }
		public UILabel labelGuild { get { return _inputGuild.label; } }
		public UILabel labelBattle { get { return _inputBattle.label; } }
		public UILabel labelPinch { get { return _inputPinch.label; } }
		public UILabel labelBurst { get { return _inputBurst.label; } }
		public UILabel labelDown { get { return _inputDown.label; } }

		/// <summary>
		/// 上限を超えた文字数（0: 超えていない）
		/// </summary>
		public int overCharacter { get; set; }

		public void Setup(SimJsonProfile profile)
		{
			// The order here must match the originals_ order below, because the two arrays are
			// paired only by index.
			inputs_ = new UIInput[] { _inputHome, _inputHelper, _inputFriend, _inputGuild, _inputBattle, _inputPinch, _inputBurst, _inputDown };
			originals_ = new string[]
			{
				profile.comment, profile.commentHelper, profile.commentFriend, profile.commentGuild,
				profile.battleComment, profile.battleCommentPinch, profile.battleCommentGearBurst, profile.battleCommentDeath,
			};
			for (int i = 0; i < inputs_.Length; ++i)
			{
				// A per-iteration local is captured so that each lambda checks its own input
				// rather than the loop variable.
				UIInput input = inputs_[i];
				input.value = originals_[i];
				input.onChange.Add(new EventDelegate(() =>
				{
					if (input.value.Length > _maxCharacter)
					{
						// For example, a 45-character entry with the limit at 40 sets
						// overCharacter to 5. Only growth past the limit writes the value here.
						overCharacter = input.value.Length - _maxCharacter;
					}
				}));
			}
		}

		/// <summary>
		/// 上限を超えたひとことを上限で切る
		/// </summary>
		public void setInputShort()
		{
			foreach (UIInput input in inputs_)
			{
				if (input.value.Length > _maxCharacter)
				{
					// Keeps the first _maxCharacter code units, so a 45-character entry keeps
					// characters 0 to 39.
					input.value = input.value.Substring(0, _maxCharacter);
				}
			}
		}

		/// <summary>
		/// どれかのひとことが変わった
		/// </summary>
		public bool isChangeComment()
		{
			for (int i = 0; i < inputs_.Length; ++i)
			{
				// Compares by string content against the Setup-time snapshot. The first differing
				// field ends the scan.
				if (inputs_[i].value != originals_[i])
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 入力欄を触れるようにする
		/// </summary>
		public void setInputCollider(bool enable)
		{
			foreach (UIInput input in inputs_)
			{
				// Each input's GameObject needs a BoxCollider, or GetComponent returns null and
				// this line throws.
				input.GetComponent<BoxCollider>().enabled = enable;
			}
		}
	}
}
