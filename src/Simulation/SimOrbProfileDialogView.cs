/*
 * Loads the orb detail prefab asynchronously and places it at the center of its panel, exposing it
 * as profileWindow. release_ destroys it on release or destruction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 宝玉詳細ダイアログView
	/// </summary>
	public class SimOrbProfileDialogView : SimPanelView
	{
		/// <summary>リソース名</summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimEquipOrbDetail.prefab",
		};

		/// <summary>リソースリクエスト</summary>
		private SysResourceRequest[] requests_;
		
		private SimUIOrbProfile profileWindow_;
		public SimUIOrbProfile profileWindow
		{
			get{return profileWindow_;}
		}

		//パーツ種別
		private enum ResourceType
		{
			Profile,
			/// <summary>
			/// Sets the size of requests_; the order must match ResourceNames.
			/// </summary>
			Num,
		}

		/// <summary>実行</summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
			//-パーツ読み込み-
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
			
			//-インスタンス生成-
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					if (!requests_[i].isDone)
					{
						// While the load is pending, this call returns and phase 1 runs again.
						return;
					}
				}
				profileWindow_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Profile].prefab).GetComponent<SimUIOrbProfile>();
				Done();
				break;
			}
		}

		/// <summary>解放</summary>
		public override void cmdRelease()
		{
			release_();
			Done();
		}

		/// <summary>破棄時処理</summary>
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Safe to call twice. The field is nulled after the first destroy.
		/// </summary>
		protected void release_()
		{
			if (profileWindow_ != null)
			{
				Destroy(profileWindow_.gameObject);
				profileWindow_ = null;
			}
		}
	}
}
