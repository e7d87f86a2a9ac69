/*
 * Singleton that drives every SysCommandExecuter each tick. Update runs ExecuteCommand on all
 * registered executers, then on newly added ones, then OnUpdate on all, and finally drops the ones
 * queued for removal. Additions and removals go through separate lists, so executers_ is not
 * changed by them while it is being enumerated. It also draws the executers' GUI and, while the
 * SysCommandStatus debug flag is on, a debug panel listing executers grouped as active, waiting or
 * idle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRAROTEC
{
    public class SysCommandManager : SysSingletonBase< SysCommandManager >
    {
        public SysCommandManager(){}

		/// <summary>
		/// Only queued here; the executer is first ticked at the add-drain step of Update.
		/// </summary>
		public void Add( SysCommandExecuter executer )
		{
			addLists_.Add( executer );
		}

		/// <summary>
		/// Applied at the end of Update; duplicates are harmless because removal only tests
		/// membership.
		/// </summary>
		public void Remove( SysCommandExecuter executer )
		{
			removeLists_.Add( executer );
		}

		/// <summary>
		/// While stopped, Update returns at once, so no command runs, no OnUpdate is called, and
		/// pending additions and removals wait; OnGUI still runs.
		/// </summary>
		public void StopCommandExecution( bool isStop )
		{
			isStop_ = isStop;
		}

		protected override void OnSingletonAwake()
		{
			SysDebugFlag.AddEventOnSwitchFlag( this.onDebugFlagChange_ );
		}

		protected override void OnSingletonDestroy()
		{
			// Destroy only finishes and flags each executer, so the lists are cleared here instead
			// of waiting for Update to unregister them.
			foreach( var executor in executers_ )
			{
				executor.Destroy();
			}

			executers_.Clear();
			removeLists_.Clear();

			// Forces the debug panel off before unsubscribing, so a panel that is still open gets
			// removed.
			this.onDebugFlagChange_( SysDebugFlagType.SysCommandStatus, false );
			SysDebugFlag.RemoveEventOnSwitchFlag( this.onDebugFlagChange_ );
		}

		public void Update()
		{
			//  止まってる
			if( isStop_ )
			{
				return;
			}

			// Existing executers run first; an executer created during this loop only lands in
			// addLists_.
			foreach( var executor in executers_ )
			{
				executor.ExecuteCommand();
			}

			if( addLists_.Count > 0 )
			{
				var workLists = new List<SysCommandExecuter>();

				// Swapping the lists lets executers created during a new executer's first
				// ExecuteCommand be picked up in the same Update. Example: X in addLists_ creates
				// Y; the first pass runs X, the second runs Y, and both join executers_.
				while( addLists_.Count > 0 )
				{
					//  要素を移してループ
					var work = workLists;
					workLists = this.addLists_;
					this.addLists_ =  work;

					foreach( var el in workLists )
					{
						el.ExecuteCommand();
					}

					executers_.AddRange( workLists );
					workLists.Clear();
				}
				
				workLists = null;
			}

			// OnUpdate also runs for the executers just added, after their first commands.
			foreach( var executor in executers_ )
			{
				executor.OnUpdate();
			}

			if( removeLists_.Count > 0 )
			{
				// RemoveAll tests each executer against removeLists_, so every listed executer is
				// dropped in one pass.
				executers_.RemoveAll( ( SysCommandExecuter a )=>{ return removeLists_.Contains( a ); } );
				removeLists_.Clear();
			}
		}

		/// <summary>
		/// Unity calls this for GUI events; the live executers draw their immediate-mode GUI.
		/// </summary>
		public void OnGUI()
		{
			foreach( var executor in executers_ )
			{
				// Executers that are destroyed but still listed until the removal pass are
				// skipped.
				if( !executor.isDestroyed )
				{
					executor.OnGUI();
				}
			}
		}

		private void onDebugFlagChange_( SysDebugFlagType flag, bool isOn )
		{
			if( flag != SysDebugFlagType.SysCommandStatus )
			{
				return;
			}

			// A repeated notification with the same state does nothing, so the panel is added only
			// once per switch-on.
			if( isDebugDisplay_ == isOn )
			{
				return;
			}

			isDebugDisplay_ = isOn;
			if( isDebugDisplay_ )
			{
				// The id is kept so the same panel can be removed later.
				displayId_ = SysDebugDisplayManager.AddDebugDisplay( "コマンド実行状態", this.debugInspectorGUI );
			}else{
				SysDebugDisplayManager.RemobeDebugDisplay( displayId_ );
			}
		}

		/// <summary>
		/// Called by the debug display to draw the panel, rebuilding the grouping on every call.
		/// </summary>
		public void debugInspectorGUI()
		{
			var activeHandlerInfos = new List<SysCommandHandlerInfo>();
			var waitingHandlerInfos = new List<SysCommandHandlerInfo>();
			var standbyHandlerInfos = new List<SysCommandHandlerInfo>();

			//  実行情報をまとめ
			int totalNum = 0;
			// Grouping by current entry: waiting first, else active if not done, else idle; an
			// executer with no current entry is idle.
			foreach( var handler in executers_ )
			{
				var info = handler.currentCommandInfo;

				if( info != null )
				{
					if( info.isWaiting )
					{
						waitingHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
					else if( info.isDone == false )
					{
						activeHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
					else
					{
						standbyHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
				}
				else
				{
					standbyHandlerInfos.Add( new SysCommandHandlerInfo( handler, null ) );
				}

				totalNum++;
			}

			//  表示フェーズです
			int i = 0;
			int j = 0;
			// Each Begin call below is closed by its matching End in reverse order, as GUILayout
			// needs balanced groups.
			scrollPosition = GUILayout.BeginScrollView( this.scrollPosition );

			GUILayout.Label( "Total CommandExecuter : " + totalNum.ToString() );
			GUILayout.Space( 10.0f );

			GUILayout.Label( "Active CommandExecuter : " + activeHandlerInfos.Count.ToString() );
			GUILayout.BeginHorizontal();
			GUILayout.Space( 20.0f );
			GUILayout.BeginVertical();
			i = 0;
			foreach( var info in activeHandlerInfos )
			{
				GUILayout.Label( "[" + i + "]" );
				i++;
				GUILayout.Label( " ClassName : '" + info.info.className + "'" );
				GUILayout.Label( " CommandName : '" + info.info.commandName + "'" );
				GUILayout.Label( " Phase : '" + info.info.phase + "'" );
				
				// args may be null, hence the check in the loop condition.
				for( int k = 0; info.info.args != null && k < info.info.args.Length; k++ )
				{
					// A null argument is shown as an empty value.
					GUILayout.Label( " Args[" + k + "] : " + info.info.args[k] );
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();

			GUILayout.Space( 10.0f );

			GUILayout.Label( "Waiting CommandExecuter : " + waitingHandlerInfos.Count.ToString() );
			GUILayout.BeginHorizontal();
			GUILayout.Space( 20.0f );
			GUILayout.BeginVertical();
			i = 0;
			foreach( var info in waitingHandlerInfos )
			{
				GUILayout.Label( "[" + i + "]" );
				i++;
				GUILayout.Label( " ClassName : '" + info.info.className + "'" );
				GUILayout.Label( " CommandName : '" + info.info.commandName + "'" );
				GUILayout.Label( " Phase : '" + info.info.phase + "'" );
				
				for( int k = 0; info.info.args != null && k < info.info.args.Length; k++ )
				{
					GUILayout.Label( " Args[" + k + "] : " + info.info.args[k] );
				}

				GUILayout.Label( " Waiting " + info.info.waitingCommands.Count.ToString() + " Classes" );
				GUILayout.BeginHorizontal();
				GUILayout.Space( 20.0f );
				GUILayout.BeginVertical();
				j = 0;
				// Lists the entries that the waiting command still waits on; isWaiting already
				// pruned the finished ones during grouping.
				foreach( var waitingInfo in info.info.waitingCommands )
				{
					GUILayout.Label( "[" + j + "]" );
					j++;
					GUILayout.Label( " ClassName : '" + waitingInfo.className + "'" );
					GUILayout.Label( " CommandName : '" + waitingInfo.commandName + "'" );
					GUILayout.Label( " Phase : '" + waitingInfo.phase + "'" );
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();

			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();

			GUILayout.Space( 10.0f );

			GUILayout.Label( "Idling CommandExecuter : " + standbyHandlerInfos.Count.ToString() );
			GUILayout.BeginHorizontal();
			GUILayout.Space( 20.0f );
			GUILayout.BeginVertical();
			i = 0;
			foreach( var info in standbyHandlerInfos )
			{
				GUILayout.Label( "[" + i + "]" );
				i++;
				// An idle executer may have no entry, so only its type name is shown.
				GUILayout.Label( " ClassName : '" + info.executer.GetType().Name + "'" );
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();

			GUILayout.EndScrollView();
		}

		/// <summary>
		/// Builds the same grouping as debugInspectorGUI, as plain text with one line per field.
		/// </summary>
		public string debugInfo()
		{
			//  実行情報をまとめ
			var activeHandlerInfos = new List<SysCommandHandlerInfo>();
			var waitingHandlerInfos = new List<SysCommandHandlerInfo>();
			var standbyHandlerInfos = new List<SysCommandHandlerInfo>();

			int totalNum = 0;
			foreach( var handler in executers_ )
			{
				var info = handler.currentCommandInfo;

				if( info != null )
				{
					if( info.isWaiting )
					{
						waitingHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
					else if( info.isDone == false )
					{
						activeHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
					else
					{
						standbyHandlerInfos.Add( new SysCommandHandlerInfo( handler, info ) );
					}
				}
				else
				{
					standbyHandlerInfos.Add( new SysCommandHandlerInfo( handler, null ) );
				}

				totalNum++;
			}

			//  処理に入りまぁす
			string str;
			
			str = "Total CommandExecuter : " + totalNum + "\n";
			str += "Active CommandExecuter : " + activeHandlerInfos.Count + "\n\n";

			int i = 0;
			int j = 0;
			foreach( var info in activeHandlerInfos )
			{
				str += "[" + i + "]\n";
				i++;
				str += " ClassName : '" + info.info.className + "\n";
				str += " CommandName : '" + info.info.commandName + "\n";
				str += " Phase : '" + info.info.phase + "\n";
				
				for( int k = 0; info.info.args != null && k < info.info.args.Length; k++ )
				{
					str += " Args[" + k + "] : " + info.info.args[k] + "\n";
				}
			}

			str += "\n";

			str += "Waiting CommandExecuter : " + waitingHandlerInfos.Count + "\n";
			i = 0;
			foreach( var info in waitingHandlerInfos )
			{
				str += "[" + i + "]\n";
				i++;
				str += " ClassName : '" + info.info.className + "'\n";
				str += " CommandName : '" + info.info.commandName + "'\n";
				str += " Phase : '" + info.info.phase + "'\n";
				
				for( int k = 0; info.info.args != null && k < info.info.args.Length; k++ )
				{
					str += " Args[" + k + "] : " + info.info.args[k] + "\n";
				}

				str += " Waiting " + info.info.waitingCommands.Count + " Classes\n";
				j = 0;
				foreach( var waitingInfo in info.info.waitingCommands )
				{
					str += "[" + j + "]\n";
					j++;
					str += " ClassName : '" + waitingInfo.className + "'\n";
					str += " CommandName : '" + waitingInfo.commandName + "'\n";
					str += " Phase : '" + waitingInfo.phase + "'\n";
				}

				str += "\n";
			}

			str += "Idling CommandExecuter : " + standbyHandlerInfos.Count + "\n";
			i = 0;
			foreach( var info in standbyHandlerInfos )
			{
				str += "[" + i + "]\n";
				i++;
				str += " ClassName : '" + info.executer.GetType().Name + "'\n";
			}

			return str;
		}

		private List< SysCommandExecuter > executers_ = new List<SysCommandExecuter>();
		private List< SysCommandExecuter > addLists_ = new List<SysCommandExecuter>();
		private List< SysCommandExecuter > removeLists_ = new List<SysCommandExecuter>();

		//  表示状態です
		private bool isDebugDisplay_ = false;
		private int displayId_ = 0;

		/// <summary>
		/// Pairs an executer with its current entry, which may be null.
		/// </summary>
		private class SysCommandHandlerInfo
		{
			public SysCommandHandlerInfo( SysCommandExecuter h, SysCommandInfo i )
			{
				executer = h;
				info = i;
			}

			public SysCommandExecuter executer;
			public SysCommandInfo info;
		}

		/// <summary>
		/// Scroll offset of the debug panel, kept between GUI calls.
		/// </summary>
		Vector2 scrollPosition = new Vector2( 0, 0 );
		//  止まってるかどうか
		public		bool	isStop_ = false;
	}
}
