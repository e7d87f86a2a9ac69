/*
 * Owns up to three world-space gauges above a unit, for life, struggle and gear burst, in slots 0,
 * 1 and 2. Rates are clamped to 0–1 and stored even when the gauge object is absent, so Setup can
 * rebuild the gauges and reapply the saved values. Setup destroys any old gauges first, and
 * Destroy removes them.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	public class RpgUnitGauges
	{
		private const float	GageSpan			= 6.0f ;	// HPゲージ、間合いゲージ、ギアゲージの間隔

		public RpgUnitGauges( RpgUnit unit )
		{
			unit_ = unit ;
		}

		/// <summary>
		/// Clamps the value before storing it, for example 1.3 to 1 and -0.2 to 0. The display
		/// changes only if a gauge exists in slot 0.
		/// </summary>
		public float	rateLife
		{
			set
			{
				rateLife_ = Mathf.Clamp01( value ) ;
				if ( gauges_[0] != null )
				{
					gauges_[0].amount = rateLife_ ;
				}
			}
			get
			{
				return rateLife_ ;
			}
		}

		/// <summary>
		/// Same clamping as rateLife; the value reaches the display only when slot 1 holds a gauge.
		/// </summary>
		public float	rateStruggle
		{
			set
			{
				rateStruggle_ = Mathf.Clamp01( value ) ;
				if ( gauges_[1] != null )
				{
					gauges_[1].amount = rateStruggle_ ;
				}
			}
			get
			{
				return rateStruggle_ ;
			}
		}

		/// <summary>
		/// Same clamping as rateLife; the value reaches the display only when slot 2 holds a gauge.
		/// </summary>
		public float	rateGearBurst
		{
			set
			{
				rateGearBurst_ = Mathf.Clamp01( value ) ;
				if ( gauges_[2] != null )
				{
					gauges_[2].amount = rateGearBurst_ ;
				}
			}
			get
			{
				return rateGearBurst_ ;
			}
		}

		public RpgUnit	unit
		{
			get
			{
				return unit_ ;
			}
		}

		public void Setup( Transform trsParent, bool isLife, bool isStruggle, bool isGearBurst )
		{
			//	ゲージを破棄してから生成
			destroyGauges_() ;

			// Enabled gauges stack upward in order, each one GageSpan above the one before. With
			// all three on, the offsets are 0, 6 and 12; with life off, struggle starts at 0 and
			// gear burst sits at 6.
			float	offsetY = 0.0f ;
			GameObject	go = null ;
			if ( isLife )
			{
				go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, RpgResourceManager.GetPrefab( RpgResourceType.Gauge, RpgResourceGauge.Life ), trsParent.position ) ;
				gauges_[0] = go.GetComponent<RpgIfGauge>() ;
				go.transform.AddLocalPositionY( offsetY ) ;
				offsetY += GageSpan ;
			}

			if ( isStruggle )
			{
				go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, RpgResourceManager.GetPrefab( RpgResourceType.Gauge, RpgResourceGauge.Struggle ), trsParent.position ) ;
				gauges_[1] = go.GetComponent<RpgIfGauge>() ;
				go.transform.AddLocalPositionY( offsetY ) ;
				offsetY += GageSpan ;
			}

			if ( isGearBurst )
			{
				go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, RpgResourceManager.GetPrefab( RpgResourceType.Gauge, RpgResourceGauge.GearBurst ), trsParent.position ) ;
				gauges_[2] = go.GetComponent<RpgIfGauge>() ;
				go.transform.AddLocalPositionY( offsetY ) ;
				offsetY += GageSpan ;
			}

			// Pushes the stored rates into the new gauge objects. The defaults are full life and
			// struggle and empty gear burst.
			updateGaugeAmount_() ;
		}

		public void Destroy()
		{
			destroyGauges_() ;
		}

		private void destroyGauges_()
		{
			for ( int i = 0 ; i < gauges_.Length ; i++ )
			{
				if ( gauges_[i] != null )
				{
					// Clearing the slot stops the rate setters from writing to a destroyed object
					// and lets destroyGauges_ be called again safely.
					Object.Destroy( gauges_[i].gameObject ) ;
					gauges_[i] = null ;
				}
			}
		}

		private void updateGaugeAmount_()
		{
			rateLife		= rateLife_ ;
			rateStruggle	= rateStruggle_ ;
			rateGearBurst	= rateGearBurst_ ;
		}

		//---------------
		//	local
		//---------------
		private RpgUnit			unit_ ;
		private RpgIfGauge[]	gauges_			= new RpgIfGauge[3] ;

		private float	rateLife_				= 1.0f ;
		private float	rateStruggle_			= 1.0f ;
		private float	rateGearBurst_			= 0.0f ;
	}
}
