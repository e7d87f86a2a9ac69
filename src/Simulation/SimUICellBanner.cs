using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// List cell showing a banner texture. Each Setup variant reads the file name from a different
	/// texture folder.
	/// </summary>
	public class SimUICellBanner : SimUICell
	{
		[SerializeField] SimUIButton _button;
		[SerializeField] SimUITextureLoader _texLoader;
		
		SimJsonBannerData bannerData_;
		
		/// /// ///
		/// 外部サービス
		/// /// ///
		
		// ボタン
		public SimUIButton button{
			get{ return _button; }
		}
		
		// テクスチャローダ
		public SimUITextureLoader texLoader{
			get{ return _texLoader; }
		}
		
		// バナーデータ
		public SimJsonBannerData bannerData{
			get{ return bannerData_; }
		}
		
		/// <summary>
		/// バナーを設定する
		/// </summary>
		/// <param name="bannerData">Banner data.</param>
		public void Setup(SimJsonBannerData bannerData)
		{
			bannerData_ = bannerData;
			
			// テクスチャ読み込み
			_texLoader.filename = "Assets/DLC/2DTextures/Main_Banners/" + bannerData.filename;
		}
		
		/// <summary>
		/// メダル交換店バナーを設定する.
		/// </summary>
		/// <param name="bannerData">Banner data.</param>
		public void SetupMedal(SimJsonBannerData bannerData)
		{
			bannerData_ = bannerData;
			
			// テクスチャ読み込み
			_texLoader.filename = "Assets/DLC/2DTextures/Gacha_Banners_MedalTrade/" + bannerData.filename;
		}
		
		/// <summary>
		/// イベントボタンバナー設定
		/// </summary>
		/// <param name="bannerData">Banner data.</param>
		public void SetupEvent(SimJsonBannerData bannerData)
		{
			bannerData_ = bannerData;
			
			// テクスチャ読み込み
			_texLoader.filename = "Assets/DLC/2DTextures/Quest_Event_Banner/" + bannerData.filename;
		}
		
		/// <summary>
		/// 錬金ボタンバナー設定
		/// </summary>
		/// <param name="bannerData">Banner data.</param>
		public void SetupAlchemy(SimJsonBannerData bannerData)
		{
			bannerData_ = bannerData;
			
			// テクスチャ読み込み
			_texLoader.filename = "Assets/DLC/2DTextures/Alchemy_Banners/" + bannerData.filename;
		}
	}
}
