// Stand-in for the store side of the billing plug-in (InAppPurchase.ProductInfo, TransactionInfo and
// the store's answer to a purchase): no store is reached. Every purchase is answered "cancelled"
// (unpaid); only a test's own call may set another answer.
namespace InAppPurchase
{
	public struct ProductInfo
	{
		public string productID;
		public string name;
		public string price;
	}

	public struct TransactionInfo
	{
		public string productID;
		public string transactionID;
		public string receipt;
	}

	public enum StoreAnswer
	{
		Cancelled,
		Deferred,
		Paid,
	}

	public static class Store
	{
		static StoreAnswer answer_ = StoreAnswer.Cancelled;
		static int transactionCount_;

		/// <summary>The answer the store gives to the next purchases. Only tests set it.</summary>
		public static void SetAnswerForTest(StoreAnswer answer)
		{
			answer_ = answer;
		}

		internal static StoreAnswer Purchase(string productID, string uniqueID, out TransactionInfo transaction)
		{
			transaction = new TransactionInfo { productID = productID };
			if (answer_ == StoreAnswer.Paid)
			{
				transactionCount_++;
				transaction.transactionID = "transaction-" + transactionCount_;
				transaction.receipt = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(productID + ":" + uniqueID + ":" + transaction.transactionID));
			}
			return answer_;
		}
	}
}
