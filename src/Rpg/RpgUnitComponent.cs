/*
 * MonoBehaviour on a unit's model prefab that links the model to its RpgUnit. Awake gathers child
 * interactions and falls back to the Animation on the same object. Initialize, called from
 * RpgUnit.SetupComponent, stores the unit, sets layer and wrap mode for each motion named in the
 * unit's motion parameters, and finds the effect root node. ChangeCondition swaps the renderer
 * material and shows the effect matching a condition, using the condition's enum value as the
 * index into both arrays.
 */
using UnityEngine;
using Rpg;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// ユニットコンポーネントクラス
	/// </summary>
	public class RpgUnitComponent : MonoBehaviour
	{
		[SerializeField]
		Animation _animation;			// モーションクリップ

		[SerializeField]
		Transform _trsGauge;

		RpgUnit unit_;
		/// <summary>
		/// Collected in Awake, before Initialize, so RpgUnitLockonMarker can read them when it
		/// builds its entries.
		/// </summary>
		RpgInteraction[] interactions_;
		
		/// <summary>
		/// _materials and _effects are both indexed by the integer value of RpgUnitConditionType.
		/// </summary>
		[SerializeField]
		Material[] _materials;						// マテリアル
		
		[SerializeField]
		SkinnedMeshRenderer _renderer;				// メッシュレンダラー
		
		[SerializeField]
		GameObject[] _effects;						// エフェクト
				
		/// <summary>
		/// Starts at the enum's default value, so a first ChangeCondition to that value does
		/// nothing.
		/// </summary>
		RpgUnitConditionType condition_;			// 状態
		Transform trsEffectRoot_;

		#region property
		/// <summary>
		/// Animation clip.
		/// </summary>
		public Animation animation { get { return _animation; } }

		/// <summary>
		/// Unit.
		/// </summary>
		public RpgUnit unit { get { return unit_; } }

		/// <summary>
		/// インタラクション配列.
		/// </summary>
		public RpgInteraction[] interactions { get { return interactions_; } }

		public Transform trsGauge { get { return _trsGauge; } }

		public Transform trsEffectRoot { get { return trsEffectRoot_; } }

		#endregion
		
		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize(RpgUnit unit)
		{
			unit_ = unit;
			
			// アニメーション設定
			setupMotion_();

			// ボーン名取得
			string nodeName = (unit.param.type == RpgUnitType.Player) ? "j_kosi" : "eff_point";

			// エフェクト生成位置取得
			trsEffectRoot_ = transform.FindRecursive(nodeName);
			// If the node is missing, the error is logged and trsEffectRoot stays null.
			if (!SysDebug.VerifyNotNull(trsEffectRoot_, "GameObject '{0}' not found. Unit Id {1}", nodeName, unit.unitId)) return;

		}
		
		/// <summary>
		/// 状態に応じたマテリアルを変更します
		/// </summary>
		/// <param name="condition">Condition.</param>
		public void ChangeCondition(RpgUnitConditionType condition)
		{
			// Skips repeated calls with the same condition, so material and effects are not
			// reassigned.
			if (condition_ == condition) return;
			
			int index = (int)condition;
			// A condition beyond the material array, or one with no material, keeps the current
			// material. Example: with three materials, condition 3 leaves it unchanged but still
			// updates the effects.
			if (_materials.Length > index && _materials[index] != null)
			{
				// マテリアルの変更
				_renderer.material = _materials[(int)condition];
			}
			
			// エフェクト変更
			for (int i = 0; i < _effects.Length; ++i)
			{
				if (_effects[i] != null)
				{
					// Only the effect at the condition's index is active and all others are turned
					// off, so a condition with no effect entry hides every effect.
					_effects[i].gameObject.SetActive(index == i); 
				}
			}

			condition_ = condition;
		}
		
		void Awake()
		{
			// GetComponentsInChildren also includes components on this object itself.
			interactions_ = GetComponentsInChildren<RpgInteraction>();

			if (_animation == null) _animation = GetComponent<Animation>();
		}

		void Start()
		{
		}
		
		#region private
		/// <summary>
		/// モーション設定
		/// </summary>
		void setupMotion_()
		{
			// Idle, guard, angry and struggle loop; attacks and reactions use ClampForever, so
			// they hold their last frame when done.
			setupMotionSub_(RpgUnitMotionType.Idle			, 0, WrapMode.Loop);
			setupMotionSub_(RpgUnitMotionType.Guard			, 0, WrapMode.Loop);
			setupMotionSub_(RpgUnitMotionType.Attack01		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack02		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack03		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack04		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack05		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack06		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack07		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack08		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Attack09		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Damaged		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Dodge			, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Reflect		, 0, WrapMode.ClampForever);
			setupMotionSub_(RpgUnitMotionType.Angry			, 0, WrapMode.Loop);
			setupMotionSub_(RpgUnitMotionType.Struggle		, 0, WrapMode.Loop);
		}

		void setupMotionSub_(RpgUnitMotionType type, int layer, WrapMode wrapMode)
		{
			// パラメータから取得
			RpgUnitMotion motion = unit.param.GetMotion(type);

			// Motions without a parameter entry, or without a clip of that name, keep their
			// default settings.
			if (motion == null) return;

			// モーションを取得
			AnimationState state = animation[motion.motionName];
			if (state == null) return;

			// 再生設定
			state.layer = layer;
			state.wrapMode = wrapMode;
		}
		#endregion
	}
}
