/*
 * Shows one speech balloon at a time over a battler, chosen from serialized balloon slots.
 * ShowBalloon hides every slot, then fills and plays the chosen one and remembers it. Update hides
 * that balloon once its animation stops playing, and OnEnable hides all slots.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle
{
	public class HunterSubView : CommonInfoView
	{
#pragma warning disable 649
		[SerializeField]
		private BalloonInfo[] balloons;

#pragma warning restore 649


		/// <summary>
		/// Balloon currently playing; null when none is showing.
		/// </summary>
		private BalloonInfo nowBalloon;
		#region Sub class

		[System.Serializable]
		public class BalloonInfo
		{
			public GameObject		root;
			public Animation		anim;
			public UILabel			message;
		}

		#endregion Sub class


		#region Method

		protected override void Update()
		{
			base.Update();
			if (nowBalloon != null)
			{
				if (!nowBalloon.anim.isPlaying)
				{
					nowBalloon.root.SetActive(false);
					nowBalloon = null;
				}
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			foreach( var item in balloons )
			{
				item.root.SetActive( false );
			}
		}

		#endregion Method

		#region Public Method
		public void ShowBalloon01( string mesg )
		{
			// Balloon 1 plays its left variant when the world x position is negative, and its
			// right variant otherwise.
			string anim_name = ( CachedTrans.position.x < 0.0f ) ? "balloon_01_l" : "balloon_01_r";
			ShowBalloon( balloons[ 0 ], mesg, anim_name );
		}
		public void ShowBalloon02( string mesg )
		{
			ShowBalloon( balloons[ 1 ], mesg );
		}
		public void ShowBalloon03( string mesg )
		{
			ShowBalloon( balloons[ 2 ], mesg );
		}

		private void ShowBalloon( BalloonInfo balloon, string mesg, string animName = null )
		{
			if( balloon != null )
			{
				foreach( var item in balloons )
				{
					item.root.SetActive( false );
				}
				balloon.root.SetActive( true );

				balloon.message.text = mesg;
				balloon.anim.Rewind();
				// Without an animation name, the Animation's default clip plays.
				if (string.IsNullOrEmpty(animName))
				{
					balloon.anim.Play();
				}
				else
				{
					balloon.anim.Play(animName);
				}
				nowBalloon = balloon;
			}
		}
		#endregion Public Method
	}
}
