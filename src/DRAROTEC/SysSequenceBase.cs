/*
 * Executer that queues its own cmdEntry with the constructor args and destroys itself once that
 * command is done; callers wait on it through request.
 */
namespace DRAROTEC
{
	//  自分で進行が管理できる制御
	public class SysSequenceBase : SysCommandExecuter{
		//  コンストラクタ
		public SysSequenceBase( params object[] args )
		{
			entryRequest_ = Command( this.cmdEntry, args );
		}

		//  リクエスト
		public SysCommandRequest request{ get{ return entryRequest_; } }

		//  更新
		public override void ExecuteCommand()
		{
			base.ExecuteCommand();

			// isDestroy_ keeps Destroy to a single call.
			if( entryRequest_.isDone && !isDestroy_ )
			{
				Destroy();
				isDestroy_ = true;
			}
		}

		//  シーケンス処理
		protected virtual void cmdEntry()
		{
			Done();
		}

		//  コンストラクタ引数
		private SysCommandRequest entryRequest_;

		//  解放したか
		private bool isDestroy_ = false;
	}
}
