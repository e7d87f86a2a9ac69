namespace Rpg
{
	//--
	//-- プロトタイプの通信パケットID (sent as the Sphingo data id)
	//--
	public enum RpgSpPacketId
	{
		GameBegin = 0,
		//	アクティビティ
		ActivityAttack,
		ActivityGuard,
		ActivityUnGuard,
		ActivityDodge,
		ActivityGearBurst,
		ActivityCounter,
		ActivityHolding,
		AttackResult,
		//	その他
		SelectWeapon,
	}
}
