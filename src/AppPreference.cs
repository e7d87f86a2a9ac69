/// <summary>
/// アプリの設定値（プッシュ通知・課金・外部起動の各SDKに渡す定義）
/// The values the app sets for its SDKs; each SDK reads its own.
/// </summary>
public static class AppPreference
{
	/// <summary>
	/// All eight values start null and stay null until their setter runs; nothing applies defaults
	/// or checks input, so code that reads them must run after the setters.
	/// </summary>
	public static string PnoteAppId { get; private set; }
	public static string PnoteSecretKey { get; private set; }
	public static string PnoteSenderId { get; private set; }
	public static string IAPBase64EncodedPublicKey { get; private set; }
	public static string AtomCustomSchemeAdam { get; private set; }
	public static string AtomCustomScheme { get; private set; }
	public static string AtomPrefsKeyCustomScheme { get; private set; }
	public static string AtomCustomSchemeDelimiter { get; private set; }

	/// <summary>
	/// Each setter stores the given string as is, null or empty included, and a second call
	/// replaces the first; with private property setters, only these methods can write the values.
	/// </summary>
	public static void PnoteDefinition_setAappid( string value ) { PnoteAppId = value; }
	public static void PnoteDefinition_setSecretkey( string value ) { PnoteSecretKey = value; }
	public static void PnoteDefinition_setSenderid( string value ) { PnoteSenderId = value; }
	public static void IAPDefinition_setBase64encodedpublickey( string value ) { IAPBase64EncodedPublicKey = value; }
	public static void AtomDefinition_setCustomSchemeAdam( string value ) { AtomCustomSchemeAdam = value; }
	public static void AtomDefinition_setCustomScheme( string value ) { AtomCustomScheme = value; }
	public static void AtomDefinition_setPrefsKeyCustomScheme( string value ) { AtomPrefsKeyCustomScheme = value; }
	/// <summary>
	/// The delimiter is only stored here; splitting a scheme with it is left to the code that reads
	/// it.
	/// </summary>
	public static void AtomDefinition_setCustomSchemeDelimiter( string value ) { AtomCustomSchemeDelimiter = value; }
}
