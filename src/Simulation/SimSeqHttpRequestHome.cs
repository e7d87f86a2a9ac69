using System;

using DRAROTEC;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Simulation
{
	/// <summary>
	/// ダミーのサーバーの動作
	/// </summary>
	public class SimSeqDummyServerHome : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestHome request_;
		public SimSeqDummyServerHome( SimSeqHttpRequestHome request ) {
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonHome jsonResult = new SimJsonHome(
);
			Done( jsonResult );
		}
	}

	public class SimSeqHttpRequestHome : SimSeqHttpRequestBase
	{
		// メンバ変数
		string __potato;
		public string potato { get { return this.__potato; } set { this.__potato = value; this.__potato__set = true;} }
		/** set フラグ */
		bool __potato__set;
		// メンバ変数
		int __member;
		public int member { get { return this.__member; } set { this.__member = value; this.__member__set = true;} }
		/** set フラグ */
		bool __member__set;
		// メンバ変数
		int __simplified;
		public int simplified { get { return this.__simplified; } set { this.__simplified = value; this.__simplified__set = true;} }
		/** set フラグ */
		bool __simplified__set;
		// ***** 結果
		private SimJsonHome __jsonResult;
		public SimJsonHome jsonResult { get{ return this.__jsonResult; } }
		// ***** サーバー通信用変数
		private DRAROTEC.SysCommandRequest request_;

		protected override string url
		{
			get { return "/socialsv/game/Home.do"; }
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if ( this.__potato__set ) httpRequest.AddField( "potato", this.__potato.ToString() );
			if ( this.__member__set ) httpRequest.AddField( "member", this.__member.ToString() );
			if ( this.__simplified__set ) httpRequest.AddField( "simplified", this.__simplified.ToString() );
		}

		protected override System.Object Deserialize(string __jsonText)
		{
			this.__jsonResult = global::Simulation.SimJsonHomeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return this.__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch ( this.phase )
			{
				case 0:
					// ダミーサーバー開始
					WaitSequence( this.setupDummyServer_( new SimSeqDummyServerHome(this) ) );
					this.phase++;
					break;

				case 1:
					this.__jsonResult = this.lastRequest.result as SimJsonHome;
					this.Done( this.__jsonResult );
					break;
			}
		}

		// 通信コマンド固有のエラー判定用
		protected override int GetResCode()
		{
			if( this.__jsonResult == null )
			{
			    // fail safe to end progress
			    return -1;
			}
			return this.__jsonResult.res;
		}
		protected override string GetErrorMessage()
		{
			if( this.__jsonResult == null )
			{
			    // fail safe to end progress
			    return string.Empty;
			}
			return this.__jsonResult.msg;
		}
		protected override int GetResStatus()
		{
			if( this.__jsonResult == null )
			{
			    // fail safe to end progress
			    return -1;
			}
			return this.__jsonResult.stat;
		}
	}
}
