/*
 * Shows a text field for a product and a button that starts a canvas payment for it.
 */
using UnityEngine;
using Facebook.Unity;

namespace Facebook.Unity.Example
{
	internal class Pay : MenuBase
	{
		private string payProduct = string.Empty;

		protected override void GetGui()
		{
			this.LabelAndTextField("Product: ", ref this.payProduct);

			if (this.Button("Call Pay"))
			{
				this.CallFBPay();
			}

			GUILayout.Space(10);
		}

		private void CallFBPay()
		{
			// The quantity is 1, and the result goes to HandleResult from MenuBase.
			FB.Canvas.Pay(this.payProduct, "purchaseitem", 1, null, null, null, null, null, this.HandleResult);
		}
	}
}
