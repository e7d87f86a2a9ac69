/*
 * Shows one monster in battle on top of BattlerView. Awake finds the effect point and creates on
 * the main UI panel any piece not wired in the Inspector: the sub view for damage and status, the
 * info view for name, aura and gauges, and the weak-point marker. LateUpdate moves the sub view
 * and the marker after the monster, and OnDestroy removes all three pieces. Most members only pass
 * values to subView or infoView and do nothing when it is missing. The weak-point region maps a
 * weak-point number starting at 1 to a model node and plays a marker animation there.
 */
using System;
using DRAROTEC;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	/// <summary>
	/// モンスターView.
	/// </summary>
	public class MonsterView : BattlerView
	{
		/// <summary>
		/// The sub view.
		/// </summary>
		[SerializeField]
		private MonsterSubView subView;

		/// <summary>
		/// The view of Info.
		/// </summary>
		[SerializeField]
		private MonsterInfoView infoView;

		/// <summary>
		/// 弱点マーカー
		/// </summary>
		[SerializeField]
		private GameObject weakPointMarker;

		/// <summary>
		/// 弱点ノード（弱点番号1から順）
		/// </summary>
		private Transform[] weakNodes = new Transform[0];

		/// <summary>
		/// 攻撃上昇.
		/// </summary>
		public string StatusUp { set { if ( subView != null ) subView.StatusUp = value; } }

		/// <summary>
		/// 攻撃減少.
		/// </summary>
		public string StatusDown { set { if ( subView != null ) subView.StatusDown = value; } }

		/// <summary>
		/// 名前.
		/// </summary>
		public string Name { set { if ( infoView != null ) infoView.Name = value; } }

		/// <summary>
		/// オーラ名.
		/// </summary>
		public string AuraName { set { if ( infoView != null ) infoView.AuraName = value; } }

		/// <summary>
		/// オーラゲージ.
		/// </summary>
		public float AuraGauge { set { if ( infoView != null ) infoView.AuraGauge = value; } }

		/// <summary>
		/// 時間ゲージ.
		/// </summary>
		public float TimeGauge { set { if ( infoView != null ) infoView.TimeGauge = value; } }

		/// <summary>
		/// コンディション名
		/// </summary>
		public string ConditionName
		{
			// Returns null when there is no info view, unlike the write-only properties above.
			get { return this.infoView != null ? this.infoView.ConditionName : null; }
			set { if ( this.infoView != null ) this.infoView.ConditionName = value; }
		}

		/// <summary>
		/// awake.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			// エフェクトはeff_pointに（無ければモデルの根元）
			EffectRoot = SysTransformExtension.FindRecursive( CachedTrans, "eff_point", false ) ?? CachedTrans;

			// Only missing pieces are created, so Inspector-assigned ones are kept; each new piece
			// is placed at the monster's current position.
			if ( subView == null )
			{
				string path = BattleResources.FieldModelPath( "MonsterSub" );
				GameObject go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
				// A prefab without MonsterSubView leaves subView null, and the members that pass
				// values to it then do nothing.
				subView = go.GetComponent<MonsterSubView>();
			}

			if ( infoView == null )
			{
				string path = BattleResources.FieldModelPath( "MonsterInfo" );
				GameObject go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
				infoView = go.GetComponent<MonsterInfoView>();
				if ( infoView != null )
				{
					// A newly created info view starts with its aura parts hidden; an
					// Inspector-assigned one is left as it is.
					infoView.ShowAura( false, false );
				}
			}

			if ( weakPointMarker == null )
			{
				string path = BattleResources.FieldModelPath( "WeakPoint" );
				weakPointMarker = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
			}
			// The marker starts hidden whether it was assigned or created; only ShowWeakPoint
			// turns it on.
			if ( weakPointMarker != null ) weakPointMarker.SetActive( false );
		}

		/// <summary>
		/// late Update.
		/// </summary>
		private void LateUpdate()
		{
			// UIパネル上の表示はモンスターの位置に追従させる
			if ( subView != null )
			{
				// Because this runs in LateUpdate, the monster has already moved this frame when
				// the sub view follows it; the info view is not moved here.
				SysUIPanelManager.Adjust3d( subView.transform, CachedTrans.position );
			}
			// The marker follows the current weak node, not the monster root, and only while it is
			// shown.
			if ( weakPointMarker != null && weakPointMarker.activeSelf && NowWeakNode != null )
			{
				SysUIPanelManager.Adjust3d( weakPointMarker.transform, NowWeakNode.position );
			}
		}

		/// <summary>
		/// UIパネル上に作ったものはここで破棄する
		/// </summary>
		private void OnDestroy()
		{
			// Whichever views are set are destroyed, Inspector-assigned ones included.
			if ( subView != null )
			{
				GameObject.Destroy( subView.gameObject );
				subView = null;
			}
			if ( infoView != null )
			{
				GameObject.Destroy( infoView.gameObject );
				infoView = null;
			}
			if ( weakPointMarker != null )
			{
				GameObject.Destroy( weakPointMarker );
				weakPointMarker = null;
			}
		}

		/// <summary>
		/// 表示/非表示
		/// </summary>
		public override void Show( bool tf )
		{
			base.Show( tf );

			if ( subView != null ) subView.gameObject.SetActive( tf );
			if ( infoView != null ) infoView.gameObject.SetActive( tf );
			// Showing again does not bring the weak point back, because hiding clears NowWeakNode;
			// ShowWeakPoint has to be called again.
			if ( !tf ) HideWeakPoint();
		}

		/// <summary>
		/// Shows the aura.
		/// </summary>
		public void ShowAura( bool root, bool gauge = false )
		{
			if ( infoView != null ) infoView.ShowAura( root, gauge );
		}

		/// <summary>
		/// Disps the aura status.
		/// </summary>
		public void DispAuraStatus( string status )
		{
			if ( infoView != null ) infoView.DispAuraStatus( status );
		}

		/// <summary>
		/// 特性効果の表示
		/// </summary>
		public void DispPassiveInfo( Tuple<string, string>[] passiveInfos )
		{
			if ( infoView != null ) infoView.DispPassiveInfo( passiveInfos );
		}

		/// <summary>
		/// Disps the damage.
		/// </summary>
		public void DispDamage( DamageType type, long value )
		{
			if ( subView != null )
			{
				string arg = value.ToString();
				// Each damage type selects a name for the sub view; any other DamageType value
				// shows nothing.
				switch ( type )
				{
					case DamageType.Normal:
						subView.DispDamage( "damage_normal", arg );
						break;
					case DamageType.Poison:
						subView.DispDamage( "damage_poison", arg );
						break;
					case DamageType.Heal:
						subView.DispDamage( "damage_heal", arg );
						break;
					case DamageType.Thunder:
						subView.DispDamage( "damage_thunder", arg );
						break;
				}
			}
		}

		/// <summary>
		/// Show the element icon.
		/// </summary>
		public void ShowAttrIcon( int attr )
		{
			if ( subView != null ) subView.ShowAttrIcon( attr );
		}

		#region WeakPoint

		/// <summary>
		/// 表示中の弱点ノード
		/// </summary>
		private Transform NowWeakNode { get; set; }

		/// <summary>
		/// 弱点の表示位置を初期化する（名前の見つからないものはdefaultNode）
		/// </summary>
		public void SetupWeakNode( string[] nodeNames, Transform defaultNode )
		{
			// A null list clears the weak nodes, so every later ShowWeakPoint hides the marker.
			nodeNames = nodeNames ?? new string[0];
			weakNodes = new Transform[ nodeNames.Length ];
			for ( var i = 0; i < weakNodes.Length; i++ )
			{
				var node = CachedTrans.FindRecursive( nodeNames[ i ] );
				// A name that is not found falls back to defaultNode, which may itself be null;
				// choosing such an entry hides the marker.
				weakNodes[ i ] = node != null ? node : defaultNode;
			}
		}

		/// <summary>
		/// 弱点を表示する
		/// </summary>
		/// <param name="weakPoint">弱点番号（1〜、0は無し）</param>
		/// <param name="isCapture">捕獲中か</param>
		public void ShowWeakPoint( int weakPoint, bool isCapture )
		{
			// Example: with three nodes, weakPoint 2 picks weakNodes[1], while 0, negative numbers
			// and 4 give null and hide the marker.
			NowWeakNode = ( weakPoint > 0 && weakPoint <= weakNodes.Length ) ? weakNodes[ weakPoint - 1 ] : null;
			if ( weakPointMarker == null ) return;
			if ( NowWeakNode == null )
			{
				HideWeakPoint();
				return;
			}

			if ( !weakPointMarker.activeSelf ) weakPointMarker.SetActive( true );
			var anim = weakPointMarker.GetComponent<Animation>();
			string animName = isCapture ? "weak_point_capture" : "weak_point";
			// The IsPlaying check keeps repeated calls from restarting the animation, and
			// switching between capture and normal starts the other clip.
			if ( anim != null && !anim.IsPlaying( animName ) ) anim.Play( animName );
		}

		/// <summary>
		/// 弱点を隠す
		/// </summary>
		public void HideWeakPoint()
		{
			NowWeakNode = null;
			// Also fine when already hidden; then it only clears the node.
			if ( weakPointMarker != null && weakPointMarker.activeSelf ) weakPointMarker.SetActive( false );
		}

		#endregion
	}
}
