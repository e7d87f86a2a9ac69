/// <summary>
/// Ticker message IDs 10000 to 10003, each named after its own value; these numbers equal the two
/// DIALOG_TEXT IDs in MessageDef, so only the class tells them apart.
/// </summary>
public class MessageTickerDef{
	public	const	int	TICKER_10000		= 10000;
	public	const	int	TICKER_10001		= 10001;
	public	const	int	TICKER_10002		= 10002;
	public	const	int	TICKER_10003		= 10003;
}
