/*
 * Fills one shop catalog row. Setup picks an icon from the catalog category, writes the title,
 * text and price, turns the end time into a countdown label, and hides the notice root. Unix times
 * are read through FromUnixTime, whose epoch is shifted by nine hours, and are compared with
 * SysTime.GetDateTime(). SetRootNotice can show the notice later, but only for rows whose end lies
 * within 365 days.
 */
using UnityEngine;
using System;

using DRAROTEC;

namespace Simulation
{
	public class SimUIItemCell : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private UISprite _spriteItem;		// アイテム画像

		[SerializeField]
		private SimUITextureLoader _textureItem;		// アイテム画像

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
		private SimUIButton _button;		// ボタン

		[SerializeField]
		private Transform _rootNotice;		//「Gポイントが足りません」のルート

		#endregion // Serialize


		#region Public

		public SimUIButton button
		{
			get { return _button; }
		}

		public SimUIButton buttonPrice
		{
			get { return _buttonPrice; }
		}

		public Transform rootNotice
		{
			get { return _rootNotice; }
		}

		#endregion // Public

		/// <summary>
		/// This is the epoch plus nine hours, so FromUnixTime(0) returns 1970-01-01 09:00, and the
		/// value keeps DateTimeKind.Utc.
		/// </summary>
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(new TimeSpan(9, 0, 0));	// .Add(new TimeSpan(9, 0, 0)) 日本時間(GMT+9)から日付を取得する
		public static DateTime FromUnixTime(long unixTime)		// UTCからDateTime型に変換
		{
			return UnixEpoch.AddSeconds(unixTime);
		}


		#region Public

		/// <summary>
		/// The icon is set first because category 6 swaps the sprite for a loaded texture. The
		/// price is passed as text into the common_possession template.
		/// </summary>
		public void Setup(SimJsonShopCatalog catalog)
		{
			SetItemSprite(catalog.category, catalog.item_list);
			_labelItemName.text = catalog.title;
			_labelExplanation.text = catalog.text;
			_labelPrice.text = SysTextData.GetText( "common_possession", catalog.price.ToString() );

			SetLimitTime( catalog.end );

			_rootNotice.gameObject.SetActive(false);
		}

		private void SetItemTexture(int itemId)
		{
			_spriteItem.gameObject.SetActive(false);
			_textureItem.gameObject.SetActive(true);
			// D7 pads the id to seven digits, so id 42 loads item_0000042.png. The sprite is
			// hidden so that only the texture shows.
			_textureItem.filename = string.Format("Assets/DLC/2DTextures/Item_Icon/item_{0:D7}.png", itemId);
		}

		/// <summary>
		/// Each call first shows the sprite and hides the texture, so a reused cell drops any
		/// earlier texture. A category outside 0 to 6 keeps whatever sprite name was set before.
		/// </summary>
		private void SetItemSprite(int spriteId, SimJsonShopItem[] itemList)
		{
			_spriteItem.gameObject.SetActive(true);
			_textureItem.gameObject.SetActive(false);
			switch (spriteId)
			{
			case 0:	// パックタイプ
				_spriteItem.spriteName = "item_icon_present";
				break;
			case 1:	// スタミナ
				_spriteItem.spriteName = "item_icon_stamina_shop";
				break;
			case 2:	// 倉庫拡張
				_spriteItem.spriteName = "item_icon_warehause";
				break;
			case 3:	// プリティカードパック
				_spriteItem.spriteName = "item_icon_present";
				break;
			case 4:	// プリティカードゴールドパック
				_spriteItem.spriteName = "item_icon_present_gold";
				break;
			case 5:	// プリティカードシルバーパック
				_spriteItem.spriteName = "item_icon_present_silver";
				break;
			case 6: // DRESS UP
				{
					// Only the first item of the list decides the texture, so this category needs
					// a non-empty item_list.
					SetItemTexture(itemList[0].id);
				}
				break;
			}
		}

		/// <summary>
		/// Shows the largest unit of the time left. Over 365 days shows nothing, 1 to 365 days
		/// shows days, and under a day shows hours and minutes. Under an hour rounds up to whole
		/// minutes, and less than one whole second shows the end text.
		/// </summary>
		private void SetLimitTime(long end)
		{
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
				// A started minute counts as a full one: 4 min 30 s left shows 5.
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", (limit.Minutes + 1).ToString());
			}
			else if( limit.Minutes > 0 && limit.Seconds == 0 ) {
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", limit.Minutes.ToString());

			}
			else if(limit.Seconds > 0) {
				// Under a minute still shows 1 minute; for example, 20 s left shows 1.
				_labelTime.text = SysTextData.GetText("shop_limit_minutes", "1");
			}
			else {
				// Negative spans land here, because their Days, Hours, Minutes and Seconds are all
				// zero or negative.
				_labelTime.text = SysTextData.GetText("shop_limit_end");
			}
		}

		/// <summary>
		/// Sets the notice to the caller's flag. Rows whose end is more than 365 days away keep
		/// their current state, which after Setup is hidden.
		/// </summary>
		public void SetRootNotice(SimJsonShopCatalog catalog, bool isDisplay)
		{
			DateTime date = FromUnixTime(catalog.end);
			TimeSpan limit = date.Subtract(SysTime.GetDateTime());
			if(limit.Days <= 365) {
				_rootNotice.gameObject.SetActive(isDisplay);
			}
		}
		#endregion // Public

	}
}
