/*
 * Holds a result code, a message, a status, an array of deck entries and the main deck number.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGetDeckData
	{
		public int res;		// 結果
		public string msg = String.Empty;		// エラーメッセージ
		public int stat;		// 通信ステータス
		public SimJsonDeckData[] deckData = new SimJsonDeckData[0];
		public int mainDeckNo;		// メインデッキ番号
	}
}
