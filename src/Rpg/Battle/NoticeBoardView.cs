/*
 * Queues notice messages and shows them one at a time on a SignBoard: Update gives the board the
 * next message only when it is not showing, so messages appear in the order they were entered.
 */
using System.Collections.Generic;
using UnityEngine;
using Rpg.Battle.Widget;

namespace Rpg.Battle
{
	/// <summary>
	/// お知らせ看板：登録されたメッセージを順に1つずつ看板に表示する
	/// </summary>
	public class NoticeBoardView : MonoBehaviour
	{
		[SerializeField]
		private SignBoard board;

		private readonly Queue<string> messages = new Queue<string>();

		/// <summary>
		/// メッセージを登録する
		/// </summary>
		public void EntryMessage( string message )
		{
			messages.Enqueue( message );
		}

		private void Update()
		{
			// 表示中の看板が消えたら次のメッセージ
			if ( board != null && !board.IsShow && messages.Count > 0 )
			{
				board.Message = messages.Dequeue();
				board.Show();
			}
		}
	}
}
