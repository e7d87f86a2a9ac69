/*
 * Runs queued commands for the manager. The constructor registers with SysCommandManager, and its
 * per-tick ExecuteCommand calls the head entry's action, and every parallel entry's action, again
 * each tick until that action calls Done or ErrorExit. While an action runs, currentCommandInfo_
 * points at its entry, so args, phase, Done, ErrorExit, lastRequest and the Wait and Self methods
 * all act on that entry. The Wait methods queue work and make the current entry wait on it.
 * Requests issued during an action are kicked once right after the action returns. Destroy tears
 * down children and completes pending entries, and the next ExecuteCommand unregisters the
 * executer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

namespace DRAROTEC
{
	public class SysCommandExecuter
	{
		public SysCommandExecuter()
		{
			// The manager only adds it to its addLists_, so the executer starts being ticked at
			// the next add-drain step of the manager's Update.
			SysCommandManager.instance.Add(this);
		}

		/// <summary>
		/// Queues the action at the end of this executer's queue as a non-parallel entry, so it
		/// runs only once it reaches the head. The overloads differ only in how args are packed,
		/// and no args gives an empty array rather than null.
		/// </summary>
		public SysCommandRequest Command( System.Action action )
		{
			return commandCore_( action, new object[0], false );
		}

		public SysCommandRequest Command( System.Action action, object[] args )
		{
			return commandCore_( action, args, false );
		}

		public SysCommandRequest Command( System.Action action, object arg0 )
		{
			return commandCore_( action, new object[]{ arg0 }, false );
		}

		public SysCommandRequest Command( System.Action action, object arg0, object arg1 )
		{
			return commandCore_( action, new object[]{ arg0, arg1 }, false );
		}

		public SysCommandRequest Command( System.Action action, object arg0, object arg1, object arg2 )
		{
			return commandCore_( action, new object[]{ arg0, arg1, arg2 }, false );
		}

		public SysCommandRequest Command( System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			return commandCore_( action, new object[]{ arg0, arg1, arg2, arg3 }, false );
		}

		/// <summary>
		/// Like Command but parallel: the entry runs each tick even when it is not at the head of
		/// the queue.
		/// </summary>
		public SysCommandRequest CommandParallel( System.Action action )
		{
			return commandCore_( action, new object[0], true );
		}

		public SysCommandRequest CommandParallel( System.Action action, object[] args )
		{
			return commandCore_( action, args, true );
		}

		public SysCommandRequest CommandParallel( System.Action action, object arg0 )
		{
			return commandCore_( action, new object[]{ arg0 }, true );
		}

		public SysCommandRequest CommandParallel( System.Action action, object arg0, object arg1 )
		{
			return commandCore_( action, new object[]{ arg0, arg1 }, true );
		}

		public SysCommandRequest CommandParallel( System.Action action, object arg0, object arg1, object arg2 )
		{
			return commandCore_( action, new object[]{ arg0, arg1, arg2 }, true );
		}

		public SysCommandRequest CommandParallel( System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			return commandCore_( action, new object[]{ arg0, arg1, arg2, arg3 }, true );
		}

		/// <summary>
		/// Must be called from inside a running action, since it uses currentCommandInfo_. The
		/// request's entry is kicked right after the action returns, and the current entry reports
		/// isWaiting until that entry is done or its executer is destroyed. A request without an
		/// entry is returned as is, because it already reads as done.
		/// </summary>
		public SysCommandRequest WaitRequest( SysCommandRequest request )
		{
			if( request.info == null )
			{
				return request;
			}

			sendingCommands_.Add( request.info );
			currentCommandInfo_.waitingCommands.Add( request.info );
			currentCommandInfo_.SetLastRequest( request );

			return request;
		}

		/// <summary>
		/// Runs another action of this executer ahead of the current one and makes the current one
		/// wait for it; these overloads are only valid from inside a running action.
		/// </summary>
		public SysCommandRequest SelfCommand( System.Action action )
		{
			return selfCommandCore_( action, new object[0] );
		}

		public SysCommandRequest SelfCommand( System.Action action, object[] args )
		{
			return selfCommandCore_( action, args );
		}

		public SysCommandRequest SelfCommand( System.Action action, object arg0 )
		{
			return selfCommandCore_( action, new object[]{ arg0 } );
		}

		public SysCommandRequest SelfCommand( System.Action action, object arg0, object arg1 )
		{
			return selfCommandCore_( action, new object[]{ arg0, arg1 } );
		}

		public SysCommandRequest SelfCommand( System.Action action, object arg0, object arg1, object arg2 )
		{
			return selfCommandCore_( action, new object[]{ arg0, arg1, arg2 } );
		}

		public SysCommandRequest SelfCommand( System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			return selfCommandCore_( action, new object[]{ arg0, arg1, arg2, arg3 } );
		}

		/// <summary>
		/// Queues a parallel action on this executer without waiting on it, and records it as
		/// lastRequest when called from inside an action.
		/// </summary>
		public SysCommandRequest SelfCommandParallel( System.Action action )
		{
			var request = commandCore_( action, new object[0], true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		public SysCommandRequest SelfCommandParallel( System.Action action, object[] args )
		{
			var request = commandCore_( action, args, true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		public SysCommandRequest SelfCommandParallel( System.Action action, object arg0 )
		{
			var request = commandCore_( action, new object[]{ arg0 }, true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		public SysCommandRequest SelfCommandParallel( System.Action action, object arg0, object arg1 )
		{
			var request = commandCore_( action, new object[]{ arg0, arg1 }, true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		public SysCommandRequest SelfCommandParallel( System.Action action, object arg0, object arg1, object arg2 )
		{
			var request = commandCore_( action, new object[]{ arg0, arg1, arg2 }, true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		public SysCommandRequest SelfCommandParallel( System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			var request = commandCore_( action, new object[]{ arg0, arg1, arg2, arg3 }, true );

			if( currentCommandInfo_ != null )
			{
				currentCommandInfo_.SetLastRequest( request );
			}

			return request;
		}

		/// <summary>
		/// Queues the action on target rather than on this executer, and makes this executer's
		/// current entry wait on it.
		/// </summary>
		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action )
		{
			return WaitRequest( target.commandCore_( action, new object[0], false ) );
		}

		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action, object[] args )
		{
			return WaitRequest( target.commandCore_( action, args, false ) );
		}

		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action, object arg0 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0 }, false ) );
		}

		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action, object arg0, object arg1 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1 }, false ) );
		}

		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action, object arg0, object arg1, object arg2 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1, arg2 }, false ) );
		}

		public SysCommandRequest WaitCommand( SysCommandExecuter target, System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1, arg2, arg3 }, false ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action )
		{
			return WaitRequest( target.commandCore_( action, new object[0], true ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action, object[] args )
		{
			return WaitRequest( target.commandCore_( action, args, true ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action, object arg0 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0 }, true ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action, object arg0, object arg1 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1 }, true ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action, object arg0, object arg1, object arg2 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1, arg2 }, true ) );
		}

		public SysCommandRequest WaitCommandParallel( SysCommandExecuter target, System.Action action, object arg0, object arg1, object arg2, object arg3 )
		{
			return WaitRequest( target.commandCore_( action, new object[]{ arg0, arg1, arg2, arg3 }, true ) );
		}

		/// <summary>
		/// The sequence becomes a child, so destroying this executer destroys the sequence too, and
		/// the current entry waits on the sequence's entry command.
		/// </summary>
		public SysCommandRequest WaitSequence( SysSequenceBase sequence )
		{
			childCommands_.Add( sequence );
			return WaitRequest( sequence.request );
		}

		/// <summary>
		/// Children are destroyed along with this executer and are pruned in OnUpdate once
		/// destroyed.
		/// </summary>
		public void AddChild( SysCommandExecuter child )
		{
			childCommands_.Add( child );
		}

		/// <summary>
		/// Appends a new entry; the returned request is the caller's only handle to its state.
		/// </summary>
		private SysCommandRequest commandCore_( System.Action action, object[] args, bool isPararrel )
		{
			var info = new SysCommandInfo( this, action, args, isPararrel );
			commandInfos_.Add( info );

			return new SysCommandRequest( info );
		}

		public SysCommandRequest selfCommandCore_( System.Action action, object[] args )
		{
			// The new entry inherits the current entry's parallel flag, so it is scheduled under
			// the same rule.
			var info = new SysCommandInfo( this, action, args, currentCommandInfo_.isParallel );

			var request = new SysCommandRequest( info );

			// Inserting at the current entry's index puts the new entry just before it. If the
			// current entry is the head, the new one becomes the head, and TryExecuteOnce can run
			// it straight away. Example: queue [A, B] with A current becomes [X, A, B].
			commandInfos_.Insert( commandInfos_.IndexOf( currentCommandInfo_ ), info );
			sendingCommands_.Add( request.info );
			currentCommandInfo_.waitingCommands.Add( request.info );
			currentCommandInfo_.SetLastRequest( request );

			return request;
		}

		/// <summary>
		/// Repeat calls do nothing once the flag is set.
		/// </summary>
		public void Destroy()
		{
			if( isDestroyed_ == false )
			{
				// Children go first, so their queued entries are also marked done before this
				// executer's own entries.
				foreach( var child in childCommands_ )
				{
					child.Destroy();
				}

				childCommands_.Clear();

				// Marking every queued entry done lets any entry waiting on them, here or on
				// another executer, stop waiting.
				foreach( var info in commandInfos_ )
				{
					//  終了させずとも待つ方法が割れているので一応
					info.Done();
				}

				commandInfos_.Clear();

				// The flag is set only after OnDestroy, so the hook still sees isDestroyed as
				// false.
				OnDestroy();

				//  ここでやる
				isDestroyed_ = true;
			}
		}

		/// <summary>
		/// Hook for subclasses, called once during the first Destroy after children and queued
		/// entries are finished.
		/// </summary>
		protected virtual void OnDestroy(){}

		//  Unityオブジェクトの破棄（コマンドが作ったオブジェクトを消す）
		protected static void Destroy( UnityEngine.Object obj )
		{
			// Overloads the instance Destroy(); passing a Unity object selects this one, which
			// destroys that object rather than the executer.
			UnityEngine.Object.Destroy( obj );
		}

		//  Unityオブジェクトの複製
		protected static UnityEngine.Object Instantiate( UnityEngine.Object original, Vector3 position, Quaternion rotation )
		{
			return UnityEngine.Object.Instantiate( original, position, rotation );
		}

		public virtual void OnGUI(){}

		public bool isDestroying{ get{ return isDestroyed_; } }

		public bool isDestroyed{ get{ return isDestroyed_; } }

		/// <summary>
		/// args, phase, Done, ErrorExit, isHaltRequest and lastRequest all read
		/// currentCommandInfo_, so they only mean something inside a running action.
		/// </summary>
		protected object[] args{ get{ return currentCommandInfo_.args; } }

		/// <summary>
		/// phase lives on the entry, so an action that is re-invoked each tick can store which step
		/// it reached and branch on it next time.
		/// </summary>
		protected int phase
		{
			get{ return currentCommandInfo_.phase; }
			set{ currentCommandInfo_.phase = value; }
		}

		protected void Done( object result = null )
		{
			currentCommandInfo_.Done( result );
		}

		protected void ErrorExit( object result = null )
		{
			currentCommandInfo_.ErrorExit( result );
		}

		/// <summary>
		/// A halt only sets a flag; the action has to check it and finish itself.
		/// </summary>
		protected bool isHaltRequest{ get{ return currentCommandInfo_.isHaltRequest; } }

		protected SysCommandRequest lastRequest{ get{ return currentCommandInfo_.lastRequest; } }

		/// <summary>
		/// These checks are compiled out unless DRAROTEC_DEBUG is defined.
		/// </summary>
		[System.Diagnostics.Conditional( "DRAROTEC_DEBUG" )]
		protected void AssertArgLength( int num )
		{
			if( args.Length != num )
			{
				throw new SysCommandException( string.Format( "Arg length {0}, need {1}", args.Length, num ) );
			}
		}

		[System.Diagnostics.Conditional( "DRAROTEC_DEBUG" )]
		protected void AssertArgLengthRange( int min, int max )
		{
			int len = args.Length;
			// Bounds are inclusive: with min 1 and max 3, lengths 1, 2 and 3 pass.
			if( len < min || len > max )
			{
				throw new SysCommandException( string.Format( "Arg length {0}, need {1}-{2}", args.Length, min, max ) );
			}
		}

		[System.Diagnostics.Conditional( "DRAROTEC_DEBUG" )]
		protected void AssertArgType( int num, System.Type type )
		{
			if( args.Length <= num )
			{
				throw new SysCommandException( string.Format( "Arg length {0}, can't access {1}", args.Length, num ) );
			}

			// Compares the exact runtime type, so a value of a derived type fails the check.
			if( args[num].GetType() != type )
			{
				throw new SysCommandException( string.Format( "Arg {0} Type {1} need {2}", num, args[num].GetType().ToString(), type.ToString() ) );
			}
		}

		/// <summary>
		/// Called by the manager each tick. The head entry always runs, and later entries run only
		/// if they are parallel. Example: [A, B(parallel), C] with A still busy runs A and B and
		/// skips C. With [A, C] where A finishes, C slides to index 0 and runs in the same tick.
		/// </summary>
		public virtual void ExecuteCommand()
		{
			int j = 0;
			for( ; j < commandInfos_.Count; )
			{
				if( isDestroyed ) break;

				var info = commandInfos_[j];
				if( j > 0 && info.isParallel == false )
				{
					//  先頭じゃないときに同時実行不可な時は無視する
					j++;
					continue;
				}

				var isFinished = ExecuteCommandInfo( info );
				// The action may have inserted entries before info through SelfCommand, so its
				// index is looked up again instead of trusting j.
				j = commandInfos_.IndexOf( info );

				// On removal the next entry slides into position j, so j stays put; otherwise j
				// moves on.
				if( isFinished )
				{
					commandInfos_.Remove( info );
					currentCommandInfo_ = null;
				}else{
					j++;
				}
			}

			// The executer is only queued for removal here, and the manager drops it in its next
			// removal pass.
			if( isDestroyed )
			{
				SysCommandManager.instance.Remove( this );
			}
		}

		/// <summary>
		/// Runs the entry's action once, or several times in the same tick, and returns true only
		/// if the entry is done and not waiting, which tells callers to remove it.
		/// </summary>
		public bool ExecuteCommandInfo( SysCommandInfo info )
		{
			// A waiting entry is not re-invoked; its action continues once everything it waits on
			// is done.
			if( info.isWaiting )
			{
				return false;
			}

			if( info.isDone )
			{
				return true;
			}
			
			while( true )
			{
				if( isDestroyed ) return true;

				currentCommandInfo_ = info;

				// sendingCommands_ collects only the requests issued by this one action call.
				sendingCommands_.Clear();

				if( info != null )
				{
					info.action();
				}
				else
				{
					SysDebug.Log( "SysCommandInfo is NULL!!!" );
				}

				var prevState = info.isWaiting;
				if( sendingCommands_.Count > 0 )
				{
					// The list is swapped out first because a kicked entry of this same executer
					// runs ExecuteCommandInfo again, which clears sendingCommands_.
					var workLists = sendingCommands_;
					sendingCommands_ = new List<SysCommandInfo>();

					for( int i = 0; i < workLists.Count; i++ )
					{
						workLists[i].TryExecuteOnce();
					}
				}

				var currState = info.isWaiting;
				// If the action became waiting and the kicks finished everything it waited on, the
				// action runs again at once. Example: it calls WaitCommand on a command that calls
				// Done immediately; prevState is true and currState false, so it continues without
				// losing a tick.
				if( prevState && currState == false && info.isDone == false )
				{
					continue;
				}
				
				break;
			}

			var isWaiting = info.isWaiting;
			return isWaiting == false && info.isDone;
		}

		/// <summary>
		/// Reached through SysCommandInfo.TryExecuteOnce right after the issuing action returns. An
		/// entry that is neither at the head nor parallel is left for a later ExecuteCommand.
		/// </summary>
		public void TryExecuteOnce( SysCommandInfo info )
		{
			if( (commandInfos_.Count > 0 && commandInfos_[0] == info) ||
				info.isParallel )
			{
				ExecuteCommandInfo( info );

				if( info.isDone )
				{
					commandInfos_.Remove( info );
				}
			}
		}

        public SysCommandInfo currentCommandInfo{ get{ return currentCommandInfo_; } }

		public virtual void Update(){}

		/// <summary>
		/// The manager calls this each tick after all ExecuteCommand calls; destroyed children are
		/// pruned here.
		/// </summary>
		public void OnUpdate()
		{
			Update();

			childCommands_.RemoveAll( p => p.isDestroyed );
		}

		//  実行待ち命令リスト
		private List<SysCommandInfo> commandInfos_ = new List<SysCommandInfo>();
		//  現在発行処理中の命令群
		private List<SysCommandInfo> sendingCommands_ = new List<SysCommandInfo>();
		//  現在実行中の命令
		private SysCommandInfo currentCommandInfo_ = null;

		//  子ども達
		private List<SysCommandExecuter> childCommands_ = new List<SysCommandExecuter>();

		//  破棄命令
		private SysCommandRequest destroyRequest_ = null;

		//  破棄されたかどうか
		private bool isDestroyed_ = false;
	}
}
