namespace DRAROTEC
{
	/// <summary>
	/// コマンドの結果の値（SysCommandRequest.result と == で比べる）
	/// A dialog's command reports the number of the button pressed (boxed int): in a yes/no
	/// dialog 1 is No and 2 is Yes. A result equals a value when it is that number.
	/// </summary>
	public class SysCommandResult
	{
		public static readonly SysCommandResult NG = new SysCommandResult( 1 );
		public static readonly SysCommandResult No = NG;
		public static readonly SysCommandResult OK = new SysCommandResult( 2 );
		public static readonly SysCommandResult Yes = OK;

		readonly int value_;

		protected SysCommandResult( int value )
		{
			value_ = value;
		}

		public static bool operator ==( object result, SysCommandResult value )
		{
			if( ReferenceEquals( value, null ) ){
				return ReferenceEquals( result, null );
			}
			return result is int && (int)result == value.value_;
		}

		public static bool operator !=( object result, SysCommandResult value )
		{
			return !( result == value );
		}

		public override bool Equals( object obj )
		{
			var other = obj as SysCommandResult;
			return !ReferenceEquals( other, null ) && other.value_ == value_;
		}

		public override int GetHashCode()
		{
			return value_;
		}
	}
}
