/*
 * Counts bytes sent and received, turns them into per-second rates with peaks, and copies the
 * library's statistics into a SphingoStatistics. Init zeroes the byte totals and records the start
 * time, and callers then add to recvSumSize and sendSumSize. Calc does nothing until more than one
 * second has passed; after that it divides the totals by the elapsed time, updates the current
 * rates and peaks, and starts a new window. GetStatistics returns a copy of the struct that Calc
 * fills.
 */
using System;
using UnityEngine;

#region SphingoStatisticsManager
namespace SphingoForUnity
{
    [System.Serializable]
    public class SphingoStatisticsManager
	{
        #region メンバ変数
		private SphingoStatistics m_statistics; // 統計情報構造体
		private SPS_STATISTICS m_spStatistics; // Sphingo.dll統計情報構造体
		private int m_recvSumSize; // 受信合計サイズ
		private int m_sendSumSize; // 送信合計サイズ
		private float m_statGetTime; // 統計情報取得経過時間 
        #endregion

        #region プロパティ郡
		public int recvSumSize
		{
			get { return m_recvSumSize; }
			set { m_recvSumSize = value; }
		}

		public int sendSumSize
		{
			get { return m_sendSumSize; }
			set { m_sendSumSize = value; }
		}
        #endregion

		// 統計情報を取得する
		public bool GetStatistics(
			ref SphingoStatistics statistics
			, SPT_SES hDist
		)
		{
			bool result = SphingoApi.spGetStatistics(hDist, 0, ref m_spStatistics)
				== SPE_RETCODE.OK;

			// エラーの場合は処理を止める
			if (result == false) {
				return false;
			}

			m_statistics.lowStatistics = m_spStatistics;
			// The copy handed back also carries the rates and peaks most recently set by Calc, not
			// only the library figures.
			statistics= m_statistics;

			return true;
		}


		// 統計用初期化
		public void Init()
		{
			// Only the totals and the time are reset; the peak values in m_statistics survive
			// across Init calls.
			m_recvSumSize = 0;
			m_sendSumSize = 0;
			
			m_statGetTime = Time.time;
		}

		// 統計計算
		public void Calc()
		{
			float diffTime = Time.time - m_statGetTime;

			// 前回の計算から1秒以内であればはじく
			if (diffTime <= 1) {
				return;
			}

			// For example, 3000 bytes over 1.5 seconds gives 2000 bytes per second. Casting to int
			// truncates the fraction, so 1000 bytes over 1.5 seconds gives 666.
			int recvSize = (int)(m_recvSumSize / diffTime);
			int sendSize = (int)(m_sendSumSize / diffTime);

			// 通信量などのピークも持つ
			if (recvSize > m_statistics.recvPeakSizePerSec) {
				m_statistics.recvPeakSizePerSec = recvSize;
			}

			if (sendSize > m_statistics.sendPeakSizePerSec) {
				m_statistics.sendPeakSizePerSec = sendSize;
			}

			m_statistics.recvSizePerSec = recvSize;
			m_statistics.sendSizePerSec = sendSize;

			// クリア
			m_recvSumSize = 0;
			m_sendSumSize = 0;

			m_statGetTime = Time.time;
		}
	}
}
#endregion
