// Stand-in for the billing plug-in's purchase control (DRAROTEC.InAppPurchaseControl with ProductInfo,
// ProductInfoBase, PURCHASE_START_RESULT, PURCHASE_COMPLETE_RESULT): the game-server steps are the
// subclass's overrides (FetchProductList, StartPurchase, CompletePurchase); the store step in between
// goes to InAppPurchase.Store, which answers "cancelled" unless a test has set another answer.
using System;
using System.Collections.Generic;

namespace DRAROTEC
{
	public abstract class InAppPurchaseControl : global::SysSingletonBase<InAppPurchaseControl>
	{
		public class ProductInfoBase
		{
			public string productID;
			public string name;
			public int premiumPackID;
			public int addCp;
			public int addCpFree;
			public int priceNumber;
		}

		public class ProductInfo : ProductInfoBase
		{
			public string price;	// the store's price text
		}

		public enum PURCHASE_START_RESULT
		{
			FAILURE,
			REJECTED,
			ABORTED,
			DEFERRED,
		}

		public enum PURCHASE_COMPLETE_RESULT
		{
			FAILURE,
			INVALID_RECEIPT,
		}

		protected ProductInfoBase[] m_productBaseList = new ProductInfoBase[0];
		protected event Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT> PurchaseAbortedCallback;
		protected InAppPurchase.TransactionInfo? CurrentTransactionInfo { get; private set; }

		bool prepared_;
		bool fetching_;
		bool purchasing_;
		List<ProductInfo> productList_;

		public abstract bool FetchProductList(Action<ProductInfoBase[]> successCallback, Action failureCallback);
		public abstract bool StartPurchase(string productID, Func<string, string, bool> successCallback, Action<PURCHASE_START_RESULT> failureCallback);
		public abstract bool CompletePurchase(string transactionID, string receiptEncoded, bool isLeftoverTransaction,
		                                      Action successCallback, Action<PURCHASE_COMPLETE_RESULT> failureCallback);

		public bool IsPrepared()
		{
			return prepared_;
		}

		public void StartInitialize()
		{
			RequestProductsDataExternal();
		}

		public void Restart()
		{
			RequestProductsDataExternal();
		}

		public void RequestProductsDataExternal()
		{
			if (fetching_) return;
			fetching_ = true;
			if (!FetchProductList(onFetched_, onFetchFailed_)) fetching_ = false;
		}

		public uint GetTransactionNum()
		{
			return CurrentTransactionInfo.HasValue ? 1u : 0u;
		}

		/// <summary>Fills the list with the products; the same list is filled again when the products arrive.</summary>
		public void GetProductInfo(ref List<ProductInfo> list)
		{
			if (list == null) list = new List<ProductInfo>();
			productList_ = list;
			fillProductList_();
		}

		protected void GetProductInfo(ref InAppPurchase.ProductInfo info, string productID)
		{
			info.productID = productID;
			ProductInfoBase product = Array.Find(m_productBaseList, p => p.productID == productID);
			if (product != null)
			{
				info.name = product.name;
				info.price = priceText_(product.priceNumber);
			}
		}

		public void SelectProduct(string productID)
		{
			if (purchasing_) return;
			purchasing_ = true;
			if (!StartPurchase(productID, onPurchaseStarted_, onPurchaseStartFailed_)) purchasing_ = false;
		}

		void onFetched_(ProductInfoBase[] list)
		{
			m_productBaseList = list;
			fillProductList_();
			prepared_ = true;
			fetching_ = false;
		}

		void onFetchFailed_()
		{
			fetching_ = false;
		}

		void fillProductList_()
		{
			if (productList_ == null) return;
			productList_.Clear();
			foreach (ProductInfoBase b in m_productBaseList)
			{
				productList_.Add(new ProductInfo {
					productID = b.productID, name = b.name, premiumPackID = b.premiumPackID,
					addCp = b.addCp, addCpFree = b.addCpFree, priceNumber = b.priceNumber,
					price = priceText_(b.priceNumber)
				});
			}
		}

		/// <summary>
		/// Makes the price text from the price number with a fixed yen sign, unlike the app stores,
		/// which supply their own localized price string for each product.
		/// </summary>
		static string priceText_(int price)
		{
			return "¥" + price.ToString();
		}

		// The game server accepted the purchase: the store is asked to take the payment.
		bool onPurchaseStarted_(string productID, string uniqueID)
		{
			if (Array.Find(m_productBaseList, p => p.productID == productID) == null)
			{
				purchasing_ = false;
				return false;
			}
			InAppPurchase.TransactionInfo tinfo;
			InAppPurchase.StoreAnswer answer = InAppPurchase.Store.Purchase(productID, uniqueID, out tinfo);
			if (answer == InAppPurchase.StoreAnswer.Paid)
			{
				CurrentTransactionInfo = tinfo;
				if (!CompletePurchase(tinfo.transactionID, tinfo.receipt, false, onPurchaseCompleted_, onPurchaseCompleteFailed_))
				{
					onPurchaseCompleteFailed_(PURCHASE_COMPLETE_RESULT.FAILURE);
				}
				return true;
			}
			purchasing_ = false;
			if (PurchaseAbortedCallback != null)
			{
				PurchaseAbortedCallback(tinfo, answer == InAppPurchase.StoreAnswer.Deferred ? PURCHASE_START_RESULT.DEFERRED : PURCHASE_START_RESULT.ABORTED);
			}
			return true;
		}

		void onPurchaseStartFailed_(PURCHASE_START_RESULT result)
		{
			purchasing_ = false;
		}

		void onPurchaseCompleted_()
		{
			CurrentTransactionInfo = null;
			purchasing_ = false;
		}

		void onPurchaseCompleteFailed_(PURCHASE_COMPLETE_RESULT result)
		{
			CurrentTransactionInfo = null;
			purchasing_ = false;
		}
	}
}
