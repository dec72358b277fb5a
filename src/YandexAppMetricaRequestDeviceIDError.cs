/// <summary>
/// Failure reasons for a device ID request: unknown, network or invalid response; the request
/// callback receives it as nullable.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000019")]
public enum YandexAppMetricaRequestDeviceIDError
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000039")]
    UNKNOWN = 0,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x400003A")]
    NETWORK = 1,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x400003B")]
    INVALID_RESPONSE = 2,
}
