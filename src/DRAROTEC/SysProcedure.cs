using System;

namespace DRAROTEC
{
	/// <summary>
	/// 手続きの切り替え（Execute が今の Func を呼ぶ。Func を差し替えると次の Execute から次の手続きになる）
	/// </summary>
	public class SysProcedure
	{
		public Action Func { get; set; }

		public SysProcedure()
		{
		}

		public SysProcedure( Action func )
		{
			Func = func;
		}

		public void Execute()
		{
			if( Func != null ){
				Func();
			}
		}
	}
}
