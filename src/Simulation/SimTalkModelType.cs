namespace Simulation
{
	/// <summary>
	/// 会話モデル（SimCtrlTalk.cmdChangeModel の puppet id: navi_{id:D3}）
	/// </summary>
	public enum SimTalkModelType
	{
		BROWNISH = 1,
	}
}
