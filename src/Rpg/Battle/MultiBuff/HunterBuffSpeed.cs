/*
 * Speed buff that, on both activation and deactivation, runs the base cancel-key, sound and text
 * handling, then raises UpdateSpeed in the hunter's action policy so the change is picked up
 * either way.
 */
using Rpg.Battle;
using Hunter = Rpg.Battle.Hunter;

namespace Rpg.Battle.MultiBuff {
	/// <summary>
	/// モーション速度バフのベース.
	/// </summary>
	public class HunterBuffSpeed : HunterMultiBuff {

		public HunterBuffSpeed(Hunter.MultiBuffFactor factor, string magicName = null) : base(factor, magicName) { }

		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param) {
			base.OnInactivate(battleMaster, battler, param);

			var hunter = battler.Cast<Hunter>();
			// OR-ing keeps any other policy bits already set.
			hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
		}

		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param) {
			base.OnActivate(battleMaster, battler, param);

			var hunter = battler.Cast<Hunter>();
			hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
		}
	}
}
