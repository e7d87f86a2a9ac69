/*
 * Shows one hunter's result cell: name, role or player-number icon, title, 3D model, five stat
 * bars and a just-guard bar. SetStatus stores the hunter's totals and the largest totals among all
 * hunters, Start turns each total into a per-frame step, and Update counts each number up from
 * zero while filling its bar against the largest total. SetStatus must come before Start:
 * otherwise the steps are worked out from zeroed totals and stay at 1 per frame.
 */
using System;
using UnityEngine;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class ResultSuccessDialogCellView : MonoBehaviour
	{
		[Serializable]
		public class barNum
		{
			public UISprite bar;
			public UILabel number;
		}

		/// <summary>
		/// Number of frames a count-up takes: a total of 1200 gets a step of 1200/60 + 1 = 21 and
		/// reaches 1200 on the 58th step, where the overshoot is clamped.
		/// </summary>
		const int incframe = 60;

		// cell
		[SerializeField] UILabel[]				playerName;
		[SerializeField] UISprite[]				playerIcon;
		[SerializeField] SimUIHunterModel		hunterModel;
		[SerializeField] Transform				hunterTrans;
		[SerializeField] Camera					hunterCamera;
		[SerializeField] barNum[]				activity;
		[SerializeField] UISprite				justBar;
		[SerializeField] Transform				indicator;
		[SerializeField] UILabel[]				degreeName;
		[SerializeField] UISprite				degreeIcon;

		/// <summary>
		/// Offset, 90° turn and this scale are applied to a hunter view in SetHunterView.
		/// </summary>
		private float hunterScale = 8f;
		private Vector3 hunterOffset = new Vector3(75f, -150f, -50f);

		/// <summary>
		/// Indexed by hunter id for other players in single play; the local player always gets the
		/// first entry.
		/// </summary>
		private static readonly string[] roleNames =
		{
			"spr_icon_leader",
			"spr_icon_sub1",
			"spr_icon_sub2",
			"spr_icon_support",
		};

		private static readonly string[] numberNames =
		{
			"spr_icon_1p",
			"spr_icon_2p",
			"spr_icon_3p",
			"spr_icon_4p",
		};

		private void Awake()
		{
		}

		private void Start()
		{
			// The Guard label is skipped here because it shows a combined just-guard text, set
			// after the loop.
			for (int i = 0; i < (int)Status.Num; i++)
			{
				activity[i].bar.fillAmount = 0.0f;
				if (i != (int)Status.Guard)
				{
					activity[i].number.text = "0";
				}

				statusInc[i] = ( (statusNum[i]/incframe) + 1);
			}

			justBar.fillAmount = 0.0f;
			activity[(int)Status.Guard].number.text = DRAROTEC.SysTextData.GetText("result_guard", 0, 0);
			// The just-guard step is about half the guard step: a guard step of 3 gives 3/2 + 1 =
			// 2.
			justInc = ((statusInc[(int)Status.Guard]/2) + 1);

		}

		void Update()
		{
			for (int i = 0; i < (int)Status.Num; i++)
			{
				// A maximum of 0 means no hunter has any of this stat; the bar stays empty instead
				// of dividing by zero.
				if (statusMax[i] == 0f)
				{
					activity[i].bar.fillAmount = 0.0f;
				}
				else
				{
					// The bar and label are drawn before the count advances, so the final value
					// first appears on the frame after it is reached.
					activity[i].bar.fillAmount = (float)statusCnt[i] / (float)statusMax[i];
				}

				if (i != (int)Status.Guard)
				{
					activity[i].number.text = statusCnt[i].ToString();
				}
				// cntしたらnum超えてないかチェック
				if (statusCnt[i] < statusNum[i])
				{
					statusCnt[i] += statusInc[i];
					// 行き過ぎならば丸める
					if (statusCnt[i] > statusNum[i]){ statusCnt[i] = statusNum[i];}
				}

			}

			if (statusMax[(int)Status.Guard] == 0f)
			{
				justBar.fillAmount = 0.0f;
			}
			else
			{
				// The just-guard bar is measured against the guard maximum so it fills alongside
				// the guard bar.
				justBar.fillAmount = (float)justCnt / (float)statusMax[(int)Status.Guard];
			}
			activity[(int)Status.Guard].number.text = DRAROTEC.SysTextData.GetText("result_guard", (object)justCnt, (object)statusCnt[(int)Status.Guard]);
			if (justCnt < justNum)
			{
				justCnt += justInc;
				if (justCnt > justNum) { justCnt = justNum; }
			}
		}
		
		/// <summary>
		/// paramMax is kept as given, not copied, so every cell shares the dialog's array; the
		/// order of statusNum must match the Status enum.
		/// </summary>
		public void SetStatus(HunterStatus status, long[] paramMax)
		{
			statusMax = paramMax;
			statusNum = new long[]
			{
				status.TotalDamage,
				status.TotalRecover,
				status.TotalDamageNum,
				status.TotalStun,
				status.TotalGuardNum,
			};

			justNum = status.JustGuardSuccessNum;

			DRAROTEC.SysDebug.Log("TotalDamage  :" + status.TotalDamage);
			DRAROTEC.SysDebug.Log("TotalRecover :" + status.TotalRecover);
			DRAROTEC.SysDebug.Log("TotalCombo   :" + status.TotalDamageNum);
			DRAROTEC.SysDebug.Log("TotalStun    :" + status.TotalStun);
			DRAROTEC.SysDebug.Log("TotalGuardNum:" + status.TotalGuardNum);
			DRAROTEC.SysDebug.Log("JustGuardNum :" + status.JustGuardSuccessNum);

		}

		public void SetName(string name)
		{
			for (int cnt = 0; cnt < playerName.Length; cnt++)
			{
				playerName[cnt].text = name;
			}
		}

		/// <summary>
		/// id indexes four-entry arrays, so it must be 0–3; only the first icon sprite is tinted
		/// with the player colour.
		/// </summary>
		public void SetIcon(HunterStatus status, int id)
		{
			indicator.gameObject.SetActive(status.IsMyOwn);

			if (RpgNegotiator.instance.IsMultiPlay)
			{
				SetIconName(numberNames[id]);
			}
			else if (status.IsMyOwn)
			{
				SetIconName(roleNames[0]);
			}
			else
			{
				SetIconName(roleNames[id]);
			}

			var color = BattleRules.Instance.playerColor;
			var hunterColor = color[id];
			playerIcon[0].color = hunterColor;
		}

		/// <summary>
		/// Each cell gets its own culling layer, so this cell's camera renders only its own model.
		/// </summary>
		public void SetHunterModel(HunterStatus status, int cell)
		{
			var hunterData = status.Profile.hunterData;
			hunterModel.SetupResult(hunterData, SimHunterUtil.GetCullingLayerName(cell));

			//  hunterCameraのカリングを設定
			hunterCamera.cullingMask = hunterModel.layerMask;
		}
		/// <summary>
		/// Moves the view under this cell and puts it on the "Dialog" layer, so this cell's camera
		/// shows it.
		/// </summary>
		public void SetHunterView(HunterView view)
		{
			var parent = hunterTrans;
			var child = view.CachedTrans;
			child.parent        = parent;
			child.localPosition = hunterOffset;
			child.localRotation = Quaternion.AngleAxis(90f, Vector3.up);
			child.localScale    = Vector3.one * hunterScale;
			NGUITools.SetChildLayer(child, LayerMask.NameToLayer("Dialog"));
		}

		public void SetDegree(SimJsonDegreeData degreeData)
		{
			for (int i = 0; i < degreeName.Length; i++)
			{
				degreeName[i].text = degreeData.name;
			}
			degreeIcon.spriteName = SimDegreeUtil.GetSpriteTitle(degreeData);
		}
	
		// 共通でアイコンを切り替える
		private void SetIconName(string name)
		{
			for (int cnt = 0; cnt < playerIcon.Length; cnt++)
			{
				playerIcon[cnt].spriteName = name;
			}
		}

		/// <summary>
		/// All four arrays are indexed by Status and sized by Status.Num.
		/// </summary>
		private long[] statusMax = new long[(int)Status.Num];
		private long[] statusNum = new long[(int)Status.Num];
		private long[] statusCnt = new long[(int)Status.Num];
		private long[] statusInc = new long[(int)Status.Num];

		private long justNum = 0;
		private long justCnt = 0;
		private long justInc = 0;


		// ゲージ増加演出用インデックス
		private enum Status
		{
			Damage  = 0,
			Recover = 1,
			Combo   = 2,
			Stun    = 3,
			Guard   = 4,
			Num     = 5,
		}
	}

}
