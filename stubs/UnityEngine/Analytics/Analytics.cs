// Stand-in for UnityEngine.Analytics: records the events the game sends (and logs each); nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	/// <summary>What an Analytics call returns.</summary>
	public enum AnalyticsResult
	{
		Ok = 0
	}

	/// <summary>One event Analytics was sent.</summary>
	public class AnalyticsEventRecord
	{
		/// <summary>"CustomEvent" or "Transaction".</summary>
		public string Kind;
		/// <summary>The custom event's name, or the transaction's product id.</summary>
		public string Name;
		/// <summary>A copy of the event's parameters (for a transaction: productId, amount, currency, receiptPurchaseData, signature).</summary>
		public Dictionary<string, object> Parameters;

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Kind).Append(' ').Append(Name);
			if (Parameters != null && Parameters.Count > 0)
			{
				sb.Append(" {");
				bool first = true;
				foreach (KeyValuePair<string, object> kv in Parameters)
				{
					if (!first) sb.Append(", ");
					first = false;
					sb.Append(kv.Key).Append('=').Append(Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
				}
				sb.Append('}');
			}
			return sb.ToString();
		}
	}

	/// <summary>Unity Analytics: CustomEvent and Transaction, recorded in Events in the order sent.</summary>
	public static class Analytics
	{
		/// <summary>The events sent since start (or since the last EngineHost.ResetAll / Clear).</summary>
		public static readonly List<AnalyticsEventRecord> Events = new List<AnalyticsEventRecord>();

		static Analytics()
		{
			Engine.s_ResetHooks += Clear;
		}

		public static void Clear() { Events.Clear(); }

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return Record("CustomEvent", customEventName, new Dictionary<string, object>());
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Dictionary<string, object> copy = new Dictionary<string, object>();
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> kv in eventData) copy[kv.Key] = kv.Value;
			}
			return Record("CustomEvent", customEventName, copy);
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["productId"] = productId;
			data["amount"] = amount;
			data["currency"] = currency;
			data["receiptPurchaseData"] = receiptPurchaseData;
			data["signature"] = signature;
			return Record("Transaction", productId, data);
		}

		private static AnalyticsResult Record(string kind, string name, Dictionary<string, object> data)
		{
			AnalyticsEventRecord record = new AnalyticsEventRecord();
			record.Kind = kind;
			record.Name = name;
			record.Parameters = data;
			Events.Add(record);
			Debug.Log("Analytics: " + record);
			return AnalyticsResult.Ok;
		}
	}
}
