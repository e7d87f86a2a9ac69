/*
 * Holds one queued command's state: the action and args, a phase counter, the done, error and halt
 * flags, a result, and the entries it waits on. SysCommandExecuter reads and updates it while
 * running the action, and SysCommandRequest exposes part of it to callers.
 */
using System;
using System.Collections.Generic;

namespace DRAROTEC
{
	public class SysCommandInfo
	{
		//  クラス名、コマンド名
		private string className_;
		public string className
		{
			get
			{
				if( className_ == null )
				{
					className_ = target_.GetType().Name;
				}
				return className_;
			}
		}

		private string commandName_;
		public string commandName
		{
			get
			{
				if( commandName_ == null )
				{
					// Cached on first read, since the debug views read it repeatedly.
					commandName_ = action.Method.Name;
				}
				return commandName_;
			}
		}

		//  実行コマンド
		private System.Action action_;
		public System.Action action{ get{ return action_; } }

		//  終了してるか
		private bool isDone_ = false;
		public bool isDone
		{
			// An error counts as done even while the entry is waiting, but a plain Done only
			// counts once nothing is left to wait on.
			get{ return (isDone_ && isWaiting == false) || isError_; }
		}

		//  エラー
		private bool isError_ = false;
		public bool isError{ get{ return isError_; } }

		//  実行結果
		private object result_ = null;
		public object result{ get{ return result_; } }

		//  待ち状態か
		private List<SysCommandInfo> waitingCommands_ = new List<SysCommandInfo>();
		public bool isWaiting
		{
			get
			{
				// Reading isWaiting also prunes the list, dropping entries that are done or whose
				// executer is destroyed. Example: waiting on two entries with one done leaves one,
				// so it still returns true.
				waitingCommands_.RemoveAll( (info)=>{ return info.isDone || info.target_.isDestroyed; } );
				return waitingCommands_.Count > 0;
			}
		}

		//  引数
		private object[] args_ = null;
		public object[] args{ get{ return args_; } }

		//  経路何番か
		private int phase_ = 0;
		public int phase
		{
			get{ return phase_; }
			set{ phase_ = value; }
		}

		//  コンストラクタ
		public SysCommandInfo( SysCommandExecuter target, System.Action action, object[] args, bool isParallel = false )
		{
			target_ = target;
			action_ = action;
			args_ = args;
			phase_ = 0;

			isParallel_ = isParallel;
		}

		public List<SysCommandInfo> waitingCommands{ get{ return waitingCommands_; } }

		public bool isHaltRequest{ get{ return isHaltRequest_; } }

		public SysCommandRequest lastRequest{ get{ return lastRequest_; } }

		public bool isParallel{ get{ return isParallel_; } }

		public SysCommandExecuter target{ get{ return target_; } }

		public void AddWaitingCommand( SysCommandInfo info )
		{
			waitingCommands_.Add( info );
		}

		public void SetLastRequest( SysCommandRequest request )
		{
			lastRequest_ = request;
		}

		/// <summary>
		/// Done and ErrorExit both overwrite result, so only the last call's value is kept.
		/// </summary>
		public void Done( object result = null )
		{
			result_ = result;
			isDone_ = true;
		}

		public void ErrorExit( object result = null )
		{
			result_ = result;
			isError_ = true;
		}

		public void TryExecuteOnce()
		{
			target_.TryExecuteOnce( this );
		}

		public void HaltRequest()
		{
			isHaltRequest_ = true;
		}

		//  実行クラス
		private SysCommandExecuter target_;

		//  中断要求
		private bool isHaltRequest_ = false;

		//  直近リクエスト
		private SysCommandRequest lastRequest_ = null;

		//  同時並列実行可能か
		private bool isParallel_ = false;
	}
}
