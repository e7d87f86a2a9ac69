/*
 * Runs purchase setup as a chain of per-frame steps. Each Update calls m_Proc.Execute, and each
 * step moves forward by assigning the next method to m_Proc.Func. IsPurchaseReady becomes true
 * only after setup is prepared and no transactions are pending. Then Func is set to null.
 */
using UnityEngine;

namespace Simulation {
	public class InAppPurchaseInitMain : SysSingletonBase<InAppPurchaseInitMain>
	{
		public bool IsPurchaseReady {
			get;
			set;
		}
		private static readonly string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
		private DRAROTEC.SysProcedure m_Proc = new DRAROTEC.SysProcedure();

		private void Start()
		{
			this.m_Proc.Func = new System.Action(this.Init);
		}

		private void Update()
		{
			this.m_Proc.Execute();
		}

		protected override void OnSingletonAwake()
		{
			this.IsPurchaseReady = false;
		}

		protected override void OnSingletonDestroy()
		{
		}

		private void Init()
		{
			// Func stays on Init until jsonHome is loaded, so this check is repeated every frame.
			if (SimParamManager.jsonHome == null)
			{
				return;
			}
			// When control is already prepared, it is restarted and the native setup and wait
			// steps are skipped.
			if (DRAROTEC.InAppPurchaseControl.instance.IsPrepared())
			{
				DRAROTEC.InAppPurchaseControl.instance.Restart();
				this.m_Proc.Func = new System.Action(this.CheckUnprocessedTransaction);
			}
			else
			{
				AppPreference.IAPDefinition_setBase64encodedpublickey(base64EncodedPublicKey);
				AndroidUnityActivity.IabSetup();
				DRAROTEC.InAppPurchaseControl.instance.StartInitialize();
				this.m_Proc.Func = new System.Action(this.WaitInit);
			}
		}

		private void WaitInit()
		{
			if (DRAROTEC.InAppPurchaseControl.instance.IsPrepared())
			{
				this.m_Proc.Func = new System.Action(this.CheckUnprocessedTransaction);
			}
		}

		private void CheckUnprocessedTransaction()
		{
			// Polls each frame until the transaction count reaches zero.
			if (DRAROTEC.InAppPurchaseControl.instance.GetTransactionNum() <= 0u)
			{
				this.IsPurchaseReady = true;
				this.m_Proc.Func = null;
			}
		}
	}
}
