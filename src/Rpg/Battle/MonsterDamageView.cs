using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle
{
	/// <summary>
	/// Awake reads the Animation on this object without a null check, so the component is required.
	/// </summary>
	[RequireComponent( typeof(Animation) )]
	public class MonsterDamageView : MonoBehaviour, BattleDamageEffect.IReusable
	{
		/// <summary>
		/// The finished.
		/// </summary>
		public Action onFinished;

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int SerialId { get; set; }


		/// <summary>
		/// The root.
		/// </summary>
		[SerializeField]
		protected GameObject root;

		/// <summary>
		/// The effect.
		/// </summary>
		[SerializeField]
		protected UISprite effect;

		/// <summary>
		/// The disp damage.
		/// </summary>
		[SerializeField]
		protected UINumber dispDamage;

		/// <summary>
		/// The disp count.
		/// </summary>
		[SerializeField]
		protected UILabel dispCount;

		#region PrivateField
		/// <summary>
		/// The anim.
		/// </summary>
		protected Animation anim;

		/// <summary>
		/// The state of the anim.
		/// </summary>
		protected AnimationState animState;
		#endregion

		/// <summary>
		/// Gets the cached trans.
		/// </summary>
		/// <value>The cached trans.</value>
		public Transform CachedTrans { get; private set; }


		/// <summary>
		/// Is Show flag.
		/// </summary>
		protected bool isShow;


		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
			CachedTrans = transform;
			
			anim = GetComponent<Animation>();

			// The view starts hidden without raising onFinished, because isShow is still false.
			HideSelf();
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			// When the animation ends, the view hides itself and hands itself back through
			// onFinished.
			if ( isShow && !anim.isPlaying )
			{
				Hide();
			}
		}

		/// <summary>
		/// コードから表示.
		/// </summary>
		/// <param name="damage">Damage.</param>
		/// <param name="xofs">Xofs.</param>
		/// <param name="yofs">Yofs.</param>
		/// <param name="scale">Scale.</param>
		/// <param name="color">Color.</param>
		/// <param name="message">Message.</param>
		public void Show( long damage, float xofs, float yofs, float scale, Color color, string message = ""  )
		{
			isShow = true;
			root.SetActive( true );

			
			CachedTrans.localPosition = new Vector3( xofs, yofs, 0.0f );
			CachedTrans.localScale    = new Vector3( scale, scale, 1.0f );

			if ( dispCount != null )
			{
				// A null or empty message clears the count label instead of keeping the previous
				// text.
				dispCount.text = string.IsNullOrEmpty( message ) ? string.Empty : message;
			}
			effect.color = color;

			dispDamage.numberL = damage;

			// アニメ開始
			anim.Rewind();
			// Play follows Rewind, so a reused view starts from the first frame.
			anim.Play();
		}

		/// <summary>
		/// 非表示.
		/// </summary>
		public virtual void Hide()
		{
			// The guard makes Hide run only once for each Show, so onFinished is not raised twice.
			if ( isShow )
			{
				isShow = false;
				
				HideSelf();
				
				//非表示にしてからじゃないとだめ.再起動する.
				if ( onFinished != null ) onFinished();
			}
		}
		
		protected virtual void HideSelf()
		{
			root.SetActive( false );
		}
	}
}
