/// <summary>
/// Outcomes of a tracking authorization request, from -1 (Unavailable) to 3 (Authorized); the
/// default value 0 is NotDetermined, not Unavailable.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x200001A")]
public enum YandexAppMetricaRequestTrackingStatus
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x400003D")]
    Unavailable = -1,
    [Il2CppDummyDll.TokenAttribute(Token = "0x400003E")]
    NotDetermined = 0,
    [Il2CppDummyDll.TokenAttribute(Token = "0x400003F")]
    Restricted = 1,
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000040")]
    Denied = 2,
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000041")]
    Authorized = 3,
}
