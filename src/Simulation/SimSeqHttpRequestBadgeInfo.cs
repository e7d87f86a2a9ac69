/*
 * Sends the badge-info request and exposes its parsed SimJsonBadgeInfo. The request has no
 * parameters, so setupField_ adds nothing. Deserialize parses the reply into __jsonResult.
 * cmdDummyServer runs SimSeqDummyServerBadgeInfo and takes its result on the next phase. The three
 * Get methods report -1, empty or -1 until __jsonResult is set.
 */
using UnityEngine;
using Simulation;
using DRAROTEC;

namespace Simulation{
//-------------------------------------------------------------------------
///	<generate>
///		<import file="SimJsonBadgeInfo.cs" />
///		<import file="SimJsonBadgeInfoSerializer.cs" />
///		<import file="SimSeqDummyServerBadgeInfo.cs" />
///	</generate>
///	<summary>バッジ情報</summary>
//-------------------------------------------------------------------------
public class SimSeqHttpRequestBadgeInfo : SimSeqHttpRequestBase {
	/// <summary>
	/// Written by Deserialize or by dummy phase 1, and read by jsonResult and the Get methods.
	/// </summary>
	private SimJsonBadgeInfo __jsonResult;
	public SimJsonBadgeInfo jsonResult { get{ return __jsonResult;}}
	private SysCommandRequest request_;

	public SimSeqHttpRequestBadgeInfo() { }
	
	/// <summary>
	
		/// URLを取得する
		/// </summary>
		protected override string url{ get{ return "/socialsv/game/home/BadgeInfo.do";}}

		/// <summary>
		/// FRHttpRequestFieldに設定をする処理
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		/// <summary>
		/// Jsonのデシリアライズ処理をおこない、結果オブジェクトを返却する。
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			 // The badge fields end up in __jsonResult.badgeData.
			 __jsonResult = SimJsonBadgeInfoSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバー処理
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerBadgeInfo(this)));
					phase ++;
					break;
				case 1:
					// A result of another type becomes null here, and GetResCode then returns -1.
					__jsonResult = lastRequest.result as SimJsonBadgeInfo;
					Done(__jsonResult);
					break;
			}
		}

	//-------------------------------------------
		/// \レスポンスのres（0なら正常に動作）を取得してください。
		protected override int GetResCode()
		{
			// A non-null result returns its res, for example 0 for success.
			if(__jsonResult == null) return -1;
			return __jsonResult.res;
		}
		/// \レスポンスのmsg（メッセージ）を取得してください。
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null) return string.Empty;
			return __jsonResult.msg;
		}
		/// \レスポンスのstat（ゲーム状態）を取得してください。
		protected override int GetResStatus()
		{
			if(__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
