/*
 * Posts a serialized purchase receipt to the fixed Android payments path, requires the reply's
 * signature to match, and stores the reply's "message" in the context under MessageKey.
 */
using System.Collections;
using System.Collections.Generic;

namespace PocketShooter
{
	public class BackendVerifyReceiptTask : AbstractBackendTask
	{
		public const string MessageKey = "BackendVerifyReceiptTask.MessageKey";

		private string _serializedReceipt;

		public BackendVerifyReceiptTask (string receipt)
		{
			_serializedReceipt = receipt;
		}

		#region implemented abstract members of AbstractBackendTask

		protected override IEnumerator DoExecuteCoroutine (TaskExecutionContext context, BackendConnection connection)
		{
			yield return connection.DoPostData (
				connection.PaymentAction (),
				_serializedReceipt,
				context.CancellationToken,
				true,
				response => HandleResponse (context, response));
		}

		#endregion

		private void HandleResponse (TaskExecutionContext context, Dictionary<string, object> response)
		{
			// A reply without "message" makes this indexer throw.
			context [MessageKey] = response ["message"];
		}
	}
}
