/*
 * Runs a one-shot enter hook and a per-update hook for an on/off state. SetActive stores the new
 * flag and marks a change as pending. The next Update calls OnActivate or OnInactivate once for
 * the current flag and clears the mark, then calls OnActive or OnInactive, which run on every
 * Update.
 */
using Rpg;

namespace Rpg.Battle {
    public class StateBehaviour {
        public bool IsActive { get; private set; }
        /// <summary>
        /// Pending change, set by SetActive and cleared only by Update. Once set it stays set, so
        /// turning the flag on and back off between two updates still leaves it pending, and the
        /// next Update runs OnInactivate though the net state did not change.
        /// </summary>
        private bool isDirty;

        public void SetActive(bool isActive, bool isForce = false)
        {
            if (!this.isDirty)
            {
                // isForce marks a change pending even when the flag keeps its value, so the enter
                // hook runs again.
                this.isDirty = isForce || (this.IsActive != isActive);
            }
            this.IsActive = isActive;
        }

        public void Update(BattleMaster battleMaster, Battler battler, object param = null)
        {
            if (this.IsActive)
            {
                // The enter hook runs before the per-update hook in the same call.
                if (this.isDirty)
                {
                    this.OnActivate(battleMaster, battler, param);
                    this.isDirty = false;
                }
                this.OnActive(battleMaster, battler, param);
            }
            else
            {
                if (this.isDirty)
                {
                    this.OnInactivate(battleMaster, battler, param);
                    this.isDirty = false;
                }
                this.OnInactive(battleMaster, battler, param);
            }
        }

        protected virtual void OnInactivate(BattleMaster battleMaster, Battler battler, object param) { }

        protected virtual void OnInactive(BattleMaster battleMaster, Battler battler, object param) { }

        protected virtual void OnActivate(BattleMaster battleMaster, Battler battler, object param) { }

        protected virtual void OnActive(BattleMaster battleMaster, Battler battler, object param) { }
    }
}
