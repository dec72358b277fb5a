/*
 * Purchase receipt data for Yandex AppMetrica revenue: payload, signature and transaction id
 * strings, all freely settable.
 */
using System;

[Serializable]
public struct YandexAppMetricaReceipt
{
	public string Data
	{
		get { return _data; }
		set { _data = value; }
	}

	public string Signature
	{
		get { return _signature; }
		set { _signature = value; }
	}

	public string TransactionID
	{
		get { return _transactionId; }
		set { _transactionId = value; }
	}

	private string _data;

	private string _signature;

	private string _transactionId;
}
