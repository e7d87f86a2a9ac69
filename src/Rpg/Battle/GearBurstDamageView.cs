/*
 * Adds miss and ineffective displays to the inherited damage view. Each display sets isShow,
 * enables its own root, places and scales the cached transform, and plays its own clip. IsPlaying
 * simply reports isShow.
 */
using UnityEngine;

namespace Rpg.Battle
{
    public class GearBurstDamageView : MonsterDamageView
    {
        public bool IsPlaying
        {
            get
            {
                return isShow;
            }
        }

		[SerializeField]
		protected GameObject missRoot = null;

		[SerializeField]
		protected UISprite missEffect = null;

		[SerializeField]
		protected GameObject invalidRoot = null;

		[SerializeField]
		protected UISprite invalidEffect = null;

		public void ShowMiss(float xofs, float yofs, float scale, Color color)
		{
			this.isShow = true;
			missRoot.SetActive(true);
			CachedTrans.localPosition = new Vector3(xofs, yofs, 0);
			CachedTrans.localScale = new UnityEngine.Vector3(scale, scale, 1f);
			anim.Play("gear_burst_miss");
		}

		public void ShowInvalid(float xofs, float yofs, float scale, Color color)
		{
			this.isShow = true;
			invalidRoot.SetActive(true);
			CachedTrans.localPosition = new Vector3(xofs, yofs, 0);
			CachedTrans.localScale = new UnityEngine.Vector3(scale, scale, 1f);
			anim.Play("gear_burst_ineffective");
		}

		/// <summary>
		/// Runs the base hide first, then turns off both extra roots so the next show starts with
		/// neither of them visible.
		/// </summary>
		protected override void HideSelf()
		{
			base.HideSelf();
			missRoot.SetActive(false);
			invalidRoot.SetActive(false);
		}


	}
}
