/*
 * Revenue record for Yandex AppMetrica: a price, a currency and optional quantity, product id,
 * receipt and payload. Price, PriceDecimal and Currency have private setters, so only the
 * constructors fix them. Each constructor fills exactly one of the two price fields and nulls
 * every optional field. A default instance leaves all of them null.
 */
using System;
using Object = UnityEngine.Object;

[Serializable]
public struct YandexAppMetricaRevenue
{
	/// <summary>
	/// Set only by the obsolete double constructor; null otherwise.
	/// </summary>
	[ObsoleteAttribute("The field is deprecated. Use the PriceMicros field instead.")]
	public double? Price
	{
		get { return _price; }
		private set { _price = value; }
	}

	/// <summary>
	/// Set only by the decimal constructor; null when the double constructor was used.
	/// </summary>
	public decimal? PriceDecimal
	{
		get { return _priceDecimal; }
		private set { _priceDecimal = value; }
	}

	public int? Quantity
	{
		get { return _quantity; }
		set { _quantity = value; }
	}

	public string Currency
	{
		get { return _currency; }
		private set { _currency = value; }
	}

	public string ProductID
	{
		get { return _productId; }
		set { _productId = value; }
	}

	public YandexAppMetricaReceipt? Receipt
	{
		get { return _receipt; }
		set { _receipt = value; }
	}

	public string Payload
	{
		get { return _payload; }
		set { _payload = value; }
	}

	private double? _price;

	private decimal? _priceDecimal;

	private int? _quantity;

	private string _currency;

	private string _productId;

	private YandexAppMetricaReceipt? _receipt;

	private string _payload;

	/// <summary>
	/// Every field must be assigned in a struct constructor, which is why each optional field is
	/// set explicitly to null.
	/// </summary>
	[ObsoleteAttribute("Outdated constructor. Use the YandexAppMetricaRevenue(decimal priceDecimal, string currency) constructor instead.")]
	public YandexAppMetricaRevenue(double price, string currency)
	{
		_price = price;
		_priceDecimal = null;
		_quantity = null;
		_currency = currency;
		_productId = null;
		_receipt = null;
		_payload = null;
	}

	public YandexAppMetricaRevenue(decimal priceDecimal, string currency)
	{
		_price = null;
		_priceDecimal = priceDecimal;
		_quantity = null;
		_currency = currency;
		_productId = null;
		_receipt = null;
		_payload = null;
	}
}
