/*
 * Shows one premium pack: its banner, price, purchase state, expiry, continuous-purchase bonus and
 * the time until it can be bought again. Setup stores the base data, server info and store
 * product, then runs SetLimitTime, SetBonus and SetNextBuy in that order. Each of these reads the
 * stored fields, and SetLimitTime decides whether the price button is enabled. All times are Unix
 * seconds turned into dates by FromUnixTime and compared with SysTime.GetDateTime().
 */
using UnityEngine;
using System;

using DRAROTEC;

namespace Simulation
{
	public class SimUIPremiumCell : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private SimUITextureLoader _textureBanner;		// バナー画像

		[SerializeField]
		private UILabel _labelCondition;		// 条件

		[SerializeField]
		private UILabel _labelTime;		// 制限時間

		[SerializeField]
		private UILabel _labelTimeTitle;		// 制限時間タイトル

		[SerializeField]
		private UILabel _labelBonus;		// ボーナス

		[SerializeField]
		private UILabel _labelBonusTitle;		// ボーナスタイトル

		[SerializeField]
		private UILabel _labelNextBuy;		// 次回購入
		[SerializeField]
		private UILabel _labelNextBuyTitle;		// 次回購入タイトル

		[SerializeField]
		private UILabel _labelPrice;		// 値段

		[SerializeField]
		private SimUIButton _buttonPrice;		// 値段ボタン

		[SerializeField]
		private SimUIButton _buttonBG;		// 背景ボタン

		#endregion // Serialize

		private SimJsonPremiumPackBaseData baseData_;		// 基礎データ
		private SimJsonPremiumPackInfo packInfo_;		// サーバーから受け取った情報
		private InAppPurchaseControl.ProductInfo productInfo_;		// iTuneから受け取った情報

		/// <summary>
		/// This is the same nine-hour shifted epoch as the other shop cells, so FromUnixTime(0)
		/// gives 1970-01-01 09:00.
		/// </summary>
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(new TimeSpan(9, 0, 0));	// .Add(new TimeSpan(9, 0, 0)) 日本時間(GMT+9)から日付を取得する
		public static DateTime FromUnixTime(long unixTime)		// UTCからDateTime型に変換
		{
			return UnixEpoch.AddSeconds(unixTime);
		}


		#region Public

		public SimUIButton buttonBG
		{
			get { return _buttonBG; }
		}

		public SimUIButton buttonPrice
		{
			get { return _buttonPrice; }
		}

		public SimJsonPremiumPackInfo packInfo
		{
			get { return packInfo_; }
		}

		public InAppPurchaseControl.ProductInfo productInfo
		{
			get { return productInfo_; }
		}

		#endregion // Public

		#region Public

		/// <summary>
		/// The fields are stored before the null check, so packInfo and productInfo can be read
		/// even when the rest of the cell is left unfilled.
		/// </summary>
		public void Setup(SimJsonPremiumPackInfo packInfo, InAppPurchaseControl.ProductInfo product = null)
		{
			baseData_ = SimBaseDataUtil.GetPremiumPackBaseData(packInfo.id);
			packInfo_ = packInfo;
			productInfo_ = product;

			// サーバーからデータが来ていない ( 現在ないのでスキップ )
			if (baseData_ == null)
			{
				return;
			}

			// D8 pads the id to eight digits, so id 123 loads shop_banner_00000123.png.
			_textureBanner.filename = string.Format("Assets/DLC/2DTextures/Shop_Banners/shop_banner_{0:D8}.png", packInfo_.id);
			if (product == null)
			{
				// Without store product info, the price falls back to a fixed zero-yen text.
				_labelPrice.text = "￥0";
			}
			else
			{
				_labelPrice.text = product.price;
			}

			SetLimitTime();
			SetBonus();
			SetNextBuy();
		}

		#endregion // Public

		// 期間セット
		private void SetLimitTime()
		{
			// endTime picks the branch below, while buyAgainTime alone decides whether the button
			// is on. date is used only for the expiry text of a purchased pack.
			DateTime date = FromUnixTime(packInfo_.endTime);
			DateTime nextBuy = FromUnixTime(packInfo_.buyAgainTime);
			TimeSpan limit = nextBuy.Subtract(SysTime.GetDateTime());
			// An endTime of 0 is treated as not yet purchased.
			if (packInfo_.endTime == 0)
			{
				if (limit.TotalSeconds > 0)
				{
					this._buttonPrice.isEnable = false;
				}
				else
				{
					this._buttonPrice.isEnable = true;
				}

				// 残り購入回数を超えた時はボタンを無効で
				if(packInfo_.limit_count != 0 && packInfo_.limit_count <= packInfo_.buy_count) {
					this._buttonPrice.isEnable = false;
				}

				_labelCondition.text = SysTextData.GetText("shop_cell_not_purchased");
				// Runs after both checks, so the group lookup sees the final enabled state.
				SameGroupIdCheck(this._buttonPrice.isEnable);
				_labelTime.color = new Color32(158, 158, 158, 255);
				_labelTime.text = "---";
				_labelTimeTitle.color = new Color32(158, 158, 158, 255);
			}
			else
			{
				if (limit.TotalSeconds > 0)
				{
					this._buttonPrice.isEnable = false;
				}
				else
				{
					this._buttonPrice.isEnable = true;
				}


				// 残り購入回数を超えた時はボタンを無効で
				if(packInfo_.limit_count != 0 && packInfo_.limit_count <= packInfo_.buy_count) {
					this._buttonPrice.isEnable = false;
				}

				_labelCondition.text = SysTextData.GetText("shop_cell_purchased");
				_labelTime.color = new Color32(255, 255, 255, 255);
				// Minutes are padded to two digits, so 9:05 does not show as 9:5. The other parts
				// go to the template as numbers.
				_labelTime.text = SysTextData.GetText("shop_expiration_date", date.Year, date.Month, date.Day, date.Hour, date.Minute.ToString("00"));
				_labelTimeTitle.color = new Color32(255, 255, 0, 255);
			}
		}

		/// <summary>
		/// When the button is off, looks for another pack in the same group that has an endTime and
		/// names it in the condition label. The first such pack wins; with none, the label keeps
		/// the not purchased text.
		/// </summary>
		private void SameGroupIdCheck(bool isEnable)
		{
			if(!isEnable) {
				foreach (SimJsonPremiumPackInfo info in SimParamManager.jsonShopList.premiumPackList)
				{
					//同じパックの場合は無視
					if(info.id == this.packInfo.id)
					{
						continue;
					}

					//期間が有効かつgroupIdが同じ
					if(info.groupId == packInfo_.groupId && info.endTime != 0) {
						string name = SimBaseDataUtil.GetPremiumPackBaseData(info.id).name;
						_labelCondition.text = name + SysTextData.GetText("shop_cell_purchased");
						break;
					}
				}
			}
		}

		// ボーナス設定
		private void SetBonus()
		{
			// Packs without the bonus flag, and the pack with base id 940, show empty bonus
			// labels.
			if(!baseData_.isBonus || baseData_.id == 940) {
				_labelBonus.text = string.Empty;
				_labelBonusTitle.text = string.Empty;
				return;
			}

			DateTime nextBuy = FromUnixTime(packInfo_.buyAgainTime);
			TimeSpan limit = nextBuy.Subtract(SysTime.GetDateTime());
			_labelBonusTitle.color = new Color32(255, 158, 0, 255);
			_labelBonusTitle.text = SysTextData.GetText("shop_bonus_continue_cell");
			_labelBonus.color = new Color32(255, 255, 255, 255);
			// A nonzero seqEndTime means a bonus streak exists. The streak shows as available only
			// once buyAgainTime has passed.
			if (packInfo_.seqEndTime != 0)
			{
				//連続購入ボーナス購入有効期限
				if (limit.TotalSeconds > 0)
				{
					_labelBonus.text = SysTextData.GetText("shop_invalid");
				}
				else
				{
					//連続購入ボーナス購入可能
					_labelBonus.text = SysTextData.GetText("shop_possible");
				}
			}
			else
			{
				//連続購入ボーナス無効
				_labelBonus.color = new Color32(158, 158, 158, 255);
				_labelBonus.text = SysTextData.GetText("shop____");
				_labelBonusTitle.color = new Color32(158, 158, 158, 255);
			}
		}

		private void SetNextBuy()
		{
			// Uses the same exclusion as SetBonus, so the bonus and next-buy rows are hidden or
			// shown together.
			if(!baseData_.isBonus || baseData_.id == 940) {
				_labelNextBuy.text = string.Empty;
				_labelNextBuyTitle.text = string.Empty;
				return;
			}

			_labelNextBuyTitle.color = new Color32(255, 158, 0, 255);
			_labelNextBuyTitle.text = SysTextData.GetText("shop_cell_next_buy");
			_labelNextBuy.color = new Color32(255, 255, 255, 255);
			// With a streak, the label counts down to buyAgainTime; otherwise it is greyed out
			// like the bonus row.
			if (packInfo_.seqEndTime != 0)
			{
				SetAgainTime();
			}
			else
			{
				_labelNextBuy.color = new Color32(158, 158, 158, 255);
				_labelNextBuy.text = SysTextData.GetText("shop____");
				_labelNextBuyTitle.color = new Color32(158, 158, 158, 255);
			}
		}

		// 次回購入可能時間
		private void SetAgainTime()
		{
			// Uses the same unit ladder as the limit countdown, with a started minute rounded up,
			// so 2 min 10 s shows 3. Once the time has passed, the purchase text replaces the end
			// text.
			DateTime date = FromUnixTime(packInfo_.buyAgainTime);
			TimeSpan limit = date.Subtract(SysTime.GetDateTime());

			if(limit.Days > 365) {
				_labelNextBuy.text = string.Empty;
			}
			else if(limit.Days > 0) {
				_labelNextBuy.text = SysTextData.GetText("shop_limit_day", limit.Days.ToString());
			}
			else if(limit.Hours > 0) {
				_labelNextBuy.text = SysTextData.GetText("shop_limit_hour", limit.Hours.ToString(), limit.Minutes.ToString());
			}
			else if( limit.Minutes > 0 && limit.Seconds > 0 ) {
				_labelNextBuy.text = SysTextData.GetText("shop_limit_minutes", (limit.Minutes + 1).ToString());
			}
			else if( limit.Minutes > 0 && limit.Seconds == 0 ) {
				_labelNextBuy.text = SysTextData.GetText("shop_limit_minutes", limit.Minutes.ToString());

			}
			else if(limit.Seconds > 0) {
				_labelNextBuy.text = SysTextData.GetText("shop_limit_minutes", "1");
			}
			else {
				_labelNextBuy.text = SysTextData.GetText("shop_purchase");
			}
		}
	}
}
