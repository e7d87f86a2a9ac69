/*
 * Relays Noah SDK completion results to C# listeners through one public method and one event per
 * operation, each passing on the result state and message unchanged. Listeners subscribe only to
 * the events they need; a result that arrives with no subscriber is dropped quietly.
 */
using NoahUnity;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// Noah の結果を受け取るコンポーネント（SDKが結果を返す先のオブジェクトに付ける）
	/// Each result the SDK sends is handed to the callbacks registered for it.
	/// </summary>
	public class SysNoahHandler : MonoBehaviour
	{
		public delegate void OnCompleted( Noah.ResultState resultState, string msg );

		public event OnCompleted OnConnectCompleted;
		public event OnCompleted OnCommitCompleted;
		public event OnCompleted OnBannerViewCompleted;
		public event OnCompleted OnReviewCompleted;
		public event OnCompleted OnSetGUIDCompleted;
		public event OnCompleted OnOfferCompleted;
		public event OnCompleted OnRewardCompleted;
		public event OnCompleted OnDeleteCompleted;

		/// <summary>
		/// Each method feeds exactly one event; a new SDK result needs both a new method and a new
		/// event here.
		/// </summary>
		public void ConnectCompleted( Noah.ResultState resultState, string msg ) { raise_( OnConnectCompleted, resultState, msg ); }
		public void CommitCompleted( Noah.ResultState resultState, string msg ) { raise_( OnCommitCompleted, resultState, msg ); }
		public void BannerViewCompleted( Noah.ResultState resultState, string msg ) { raise_( OnBannerViewCompleted, resultState, msg ); }
		public void ReviewCompleted( Noah.ResultState resultState, string msg ) { raise_( OnReviewCompleted, resultState, msg ); }
		public void SetGUIDCompleted( Noah.ResultState resultState, string msg ) { raise_( OnSetGUIDCompleted, resultState, msg ); }
		public void OfferCompleted( Noah.ResultState resultState, string msg ) { raise_( OnOfferCompleted, resultState, msg ); }
		public void RewardCompleted( Noah.ResultState resultState, string msg ) { raise_( OnRewardCompleted, resultState, msg ); }
		public void DeleteCompleted( Noah.ResultState resultState, string msg ) { raise_( OnDeleteCompleted, resultState, msg ); }

		/// <summary>
		/// The event arrives as a parameter, so the null check and the call see the same delegate
		/// even if a listener unsubscribes in between.
		/// </summary>
		static void raise_( OnCompleted handler, Noah.ResultState resultState, string msg )
		{
			if( handler != null ){
				handler( resultState, msg );
			}
		}
	}
}
