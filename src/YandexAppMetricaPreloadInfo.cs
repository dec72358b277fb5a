/*
 * Preload data for Yandex AppMetrica: a tracking id plus a dictionary of extra string entries.
 * Both setters are private, so values come only from the constructor.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public struct YandexAppMetricaPreloadInfo
{
	public string TrackingId
	{
		get { return _trackingId; }
		private set { _trackingId = value; }
	}

	public Dictionary<string, string> AdditionalInfo
	{
		get { return _additionalInfo; }
		private set { _additionalInfo = value; }
	}

	private string _trackingId;

	private Dictionary<string, string> _additionalInfo;

	/// <summary>
	/// A default instance leaves the dictionary null; this constructor starts it empty.
	/// </summary>
	public YandexAppMetricaPreloadInfo(string trackingId)
	{
		_trackingId = trackingId;
		_additionalInfo = new Dictionary<string, string>();
	}
}
