/*
 * Holds integer month and days values and a rewards array that starts empty rather than null, so
 * loops over it need no null check.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonNormalLoginBonusDataSerializer
//	NormalLoginBonusデータ
// ------------------------------------------------------------
public class SimJsonNormalLoginBonusData
{
	public int month;
	public int days;
	public SimJsonLoginBonusRewardData[] rewards = new SimJsonLoginBonusRewardData[0];
}

}
