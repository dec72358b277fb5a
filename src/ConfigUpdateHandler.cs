/// <summary>
/// Callback type that receives a YandexAppMetricaConfig, as used by the OnActivation event of
/// IYandexAppMetrica.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000004")]
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
