using System.Collections;
using DRAROTEC;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	/// <summary>
	/// モンスター情報表示
	/// </summary>
	public class MonsterInfoView : BattlerInfoView
	{
		/// <summary>
		/// The name of the disp.
		/// </summary>
		[SerializeField]
		private UILabel dispName;

		/// <summary>
		/// The passive root.
		/// </summary>
		[SerializeField]
		private GameObject passiveRoot;
	
		/// <summary>
		/// The passive info list.
		/// </summary>
		[SerializeField]
		private PassiveInfo[] dispPassives;

		/// <summary>
		///  The condition info
		/// </summary>
		[SerializeField]
		private GameObject conditionRoot;
		
		/// <summary>
		/// The condition icon.
		/// </summary>
		[SerializeField]
		private UISprite conditionIcon;

		/// <summary>
		/// 獲得したパッシブ情報を表示する最低時間
		/// </summary>
		[SerializeField]
		private float minPassiveTime = 0.5f;
		
		/// <summary>
		/// The name.
		/// </summary>
		public string Name { set { dispName.text = value; } }

		/// <summary>
		/// awake.
		/// </summary>
		private void Awake()
		{
			// The passive panel starts hidden and is shown only while passive info is being
			// played.
			if ( passiveRoot != null ) passiveRoot.SetActive( false );
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			UpdateAura();
		}

		#region DispPassiveInfo

		public void DispPassiveInfo( Tuple<string, string>[] passiveInfos )
		{
			// A null or empty array shows nothing and starts no coroutine.
			if ( passiveInfos == null || passiveInfos.Length == 0 ) return;

			// パッシブ情報表示
			StartCoroutine( "DispPassiveInfoSub", passiveInfos );
		}
		
		private IEnumerator DispPassiveInfoSub( Tuple<string, string>[] passiveInfos )
		{
			if ( passiveRoot != null )
			{
				passiveRoot.SetActive( true );
				
				// パッシブ情報監視開始
				StartCoroutine( "ObservePassiveInfo" );
				
				// エフェクト表示
				int index = 0;
				float passTime = 0.0f;
				PassiveInfo passiveInfo = null;
				foreach ( Tuple<string, string> info in passiveInfos )
				{
					// 順次表示
					passiveInfo = dispPassives[ index ];
					// The display slots are reused in a ring. With 3 slots, the fourth entry goes
					// back into slot 0 and restarts its animation.
					index = ( index + 1 ) % dispPassives.Length;
					
					passiveInfo.root.SetActive( true );
					passiveInfo.label.text = info.Value1;
					passiveInfo.anim.Rewind();
					passiveInfo.anim.Play();
					
					// しばらく待つ
					while ( passTime < minPassiveTime )
					{
						yield return null;
						passTime += Time.deltaTime;
					}
					
					// Any time left over after the wait carries into the next entry, so the
					// entries stay spaced by minPassiveTime.
					passTime -= minPassiveTime;
				}
				// Waits only for the last slot's animation before hiding the whole panel.
				while ( passiveInfo != null && passiveInfo.anim.isPlaying )
				{
					yield return null;
				}
				
				// パッシブ情報監視中止
				StopCoroutine( "ObservePassiveInfo" );
			
				passiveRoot.SetActive( false );
			}
		}

		/// <summary>
		/// 表示して終了するまでのモニタリング
		/// </summary>
		private IEnumerator ObservePassiveInfo()
		{
			// Slots are hidden one by one as their animations finish, while the panel stays open.
			while ( passiveRoot != null && passiveRoot.activeSelf )
			{
				foreach ( PassiveInfo passiveInfo in dispPassives )
				{
					if ( passiveInfo.root.activeSelf && !passiveInfo.anim.isPlaying )
					{
						passiveInfo.root.SetActive( false );
					}
				}
				yield return null;
			}
		}
		
		/// <summary>
		/// パッシブ表示情報
		/// </summary>
		[System.Serializable]
		private class PassiveInfo
		{
			public GameObject root;
			public UILabel label;
			public Animation anim;
		}
		#endregion

		/// <summary>
		/// Gets or sets the name of the condition.
		/// </summary>
		/// <value>The name of the condition.</value>
		public string ConditionName
		{
			get
			{
				// Unlike the setter, this getter does not check conditionRoot or conditionIcon for
				// null.
				return conditionRoot.activeSelf ? conditionIcon.spriteName : null;
			}
			set
			{
				if ( conditionRoot != null && conditionIcon != null )
				{
					if ( string.IsNullOrEmpty( value ) )
					{
						if ( conditionRoot.activeSelf ) conditionRoot.SetActive( false );
					} 
					else if ( !conditionRoot.activeSelf || !conditionIcon.spriteName.Equals( value ) )
					{
						conditionRoot.SetActive( true );
						conditionIcon.spriteName = value;
					}
				}
			}
		}

	}
}
