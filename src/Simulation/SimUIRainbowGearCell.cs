/*
 * Shows one rainbow gear store product and any bonus campaigns that apply to its price. Setup
 * writes the name, price and count text from the product and clears the time and explanation
 * labels. AddCpSetup then scans the shared bonus list for entries with the same price and keeps
 * those active now. From those it fills the explanation, countdown and icon. endDateTime exposes
 * the end time found during that scan.
 */
using UnityEngine;
using System;

using DRAROTEC;

namespace Simulation
{
	public class SimUIRainbowGearCell : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private UILabel _labelItemName;		// アイテム名

		[SerializeField]
		private UILabel _labelExplanation;		// 説明

		[SerializeField]
		private UILabel _labelTime;		// 制限時間

		[SerializeField]
		private UILabel _labelCount;		// アイテム数

		[SerializeField]
		private UILabel _labelPlus;		// +

		[SerializeField]
		private UILabel _labelPrice;		// 値段

		[SerializeField]
		private SimUIButton _buttonPrice;		// 値段ボタン

		[SerializeField]
		private UISprite _iconSprite;		// ギアアイコンスプライト

		[SerializeField]
		private SimUIButton _button;		// ボタン

		#endregion // Serialize

		private System.DateTime endTime_;

		#region Public


		public SimUIButton button
		{
			get { return _button; }
		}

		public SimUIButton buttonPrice
		{
			get { return _buttonPrice; }
		}

		public System.DateTime endDateTime
		{
			get { return endTime_; }
		}

		#endregion // Public

		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(new TimeSpan(9, 0, 0));	// .Add(new TimeSpan(9, 0, 0)) 日本時間(GMT+9)から日付を取得する
		public static DateTime FromUnixTime(long unixTime)		// UTCからDateTime型に変換
		{
			return UnixEpoch.AddSeconds(unixTime);
		}


		#region Public

		public void Setup(InAppPurchaseControl.ProductInfo product)
		{
			_labelItemName.text = product.name;
			_labelPrice.text = product.price;
			_labelTime.text = string.Empty;
			_labelExplanation.text = string.Empty;
			_labelPlus.gameObject.SetActive(false);
			// With no free amount the count label stays empty; otherwise the template gets the
			// paid and free amounts.
			if (product.addCpFree == 0)
			{
				_labelCount.text = string.Empty;
			}
			else
			{
				_labelCount.text = SysTextData.GetText("shop_omake_count", product.addCp.ToString(), product.addCpFree.ToString());
			}

			// RainbowGearのCPアイテム購入処理
			AddCpSetup(product);
		}

		/// <summary>
		/// レインボーギアのCPアイテムが購入できるかどうかの会員ランクを判定し終了日を返す
		/// </summary>
		/// <param name="product">アイテムの情報一式</param>
		private void AddCpSetup(InAppPurchaseControl.ProductInfo product)
		{
			DateTime today = SysTime.GetDateTime();
			// Starts at the largest long so the first active bonus always lowers it. It ends as
			// the earliest end among active bonuses.
			long lastEndTime = Int64.MaxValue;
			string text = string.Empty;
			string textEx = string.Empty;
			int spriteId = 0;
			int acBonus = 0;
			int count = 0;
			// endTime_ stays MaxValue unless a price-matching bonus has a nonzero end. It takes
			// the last such end in list order, whether that bonus is active or not.
			endTime_ = DateTime.MaxValue;
			foreach (SimJsonCpShopBonus bonus in SimParamManager.jsonShopList.cpBonusList)
			{
				// 会員ランク情報の価格とiTuneから受け取った価格が違う場合は飛ばす
				if (product.priceNumber != bonus.price)
				{
					continue;
				}
				DateTime startTime = FromUnixTime(bonus.start);
				DateTime endTime = FromUnixTime(bonus.end);
				if (bonus.end != 0)
				{
					endTime_ = FromUnixTime(bonus.end);
				}
				//購入可能期間なのかチェック、個数を増やす場合は継続個数もチェック
				if ((today >= startTime && today <= endTime) || bonus.end == 0)
				{
					acBonus += bonus.addCp;
					count++;
					// text, textEx and the category come from the last active bonus in list order.
					text = bonus.text;
					textEx = bonus.textEx;
					spriteId = bonus.category;
					if (bonus.end < lastEndTime)
					{
						// An active bonus with end 0 brings lastEndTime down to 0.
						lastEndTime = bonus.end;
					}
				}
			}

			// Bonusがない場合はそのまま終了
			if (count == 0)
			{
				return;
			}

			_labelExplanation.text = text;
			// ２つ以上特典がある場合の商品説明の上書き
			if (count > 1)
			{
				// Two or more active bonuses replace the single bonus text with a shared wording.
				_labelExplanation.text = SysTextData.GetText("shop_w_bonus");
			}

			// If lastEndTime is 0, FromUnixTime gives a 1970 date that is already past. The
			// countdown then shows the end text, unless textEx replaces it just below.
			SetLimitTime(lastEndTime);

			if (textEx != string.Empty)
			{
				_labelTime.text = textEx;
			}

			// Runs only when at least one bonus is active; otherwise the icon keeps its existing
			// sprite.
			SetIconSprite(spriteId);
		}

		/// <summary>
		/// IntからSpriteに変換
		/// </summary>
		/// <param name="spriteId">入力のint</param>
		private void SetIconSprite(int spriteId)
		{
			// Categories outside 0 to 3 leave the sprite unchanged.
			switch (spriteId)
			{
			case 0:	// 通常
				_iconSprite.spriteName = "item_icon_gear_rainbow";
				break;
			case 1:	// 初回限定
				_iconSprite.spriteName = "item_icon_gear_rainbow_beginner";
				break;
			case 2:	// 増量記念
				_iconSprite.spriteName = "item_icon_gear_rainbow_increase";
				break;
			case 3:	// おまけ
				_iconSprite.spriteName = "item_icon_gear_rainbow_omake";
				break;
			}
		}

		/// <summary>
		/// 制限時間文字を表示させる
		/// </summary>
		/// <param name="end"> 終了時間 </param>
		private void SetLimitTime(long end)
		{
			// Uses the same ladder as the shop item cell: over 365 days is empty, then days, hours
			// and minutes. A started minute rounds up, so 59 s shows 1, and the end text shows
			// once no whole second is left.
			DateTime date = FromUnixTime(end);
			TimeSpan limit = date.Subtract(SysTime.GetDateTime());

			if(limit.Days > 365) {
				_labelTime.text = string.Empty;
			}
			else if(limit.Days > 0) {
				_labelTime.text = SysTextData.GetText("shop_limit_day", limit.Days.ToString());
			}
			else if(limit.Hours > 0) {
				_labelTime.text = SysTextData.GetText("shop_limit_hour", limit.Hours.ToString(), limit.Minutes.ToString());
			}
			else if( limit.Minutes > 0 && limit.Seconds > 0 ) {
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", (limit.Minutes + 1).ToString());
			}
			else if( limit.Minutes > 0 && limit.Seconds == 0 ) {
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", limit.Minutes.ToString());
			}
			else if(limit.Seconds > 0) {
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", "1");
			}
			else {
				_labelTime.text = SysTextData.GetText("shop_limit_end");
			}
		}

		#endregion // Public

	}

}
