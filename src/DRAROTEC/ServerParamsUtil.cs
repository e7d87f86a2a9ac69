using System;
using System.Text;

namespace DRAROTEC
{
	/// <summary>
	/// リクエストパラメータの暗号化
	/// The form fields (UTF-8) are XORed with the key's UTF-8 bytes, repeated, then written as
	/// Base64 and URL-escaped, to go out as "param=...". The server undoes it in reverse order
	/// with the same key (the account id, or the default key before login).
	/// </summary>
	public static class ServerParamsUtil
	{
		public static string Encrypt( string fields, string key )
		{
			byte[] data = Encoding.UTF8.GetBytes( fields );
			byte[] keyBytes = Encoding.UTF8.GetBytes( key );
			for( int i = 0; i < data.Length; i++ ){
				data[ i ] ^= keyBytes[ i % keyBytes.Length ];
			}
			return Uri.EscapeDataString( Convert.ToBase64String( data ) );
		}
	}
}
