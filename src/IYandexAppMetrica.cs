/*
 * Wraps the AppMetrica analytics SDK behind an interface so callers depend on this contract rather
 * than on a concrete class. It covers activation with a config, session pause and resume, event,
 * error, revenue and user profile reports, location and statistics switches, and requests for the
 * device ID and tracking authorization whose answers arrive through callbacks. ActivationConfig is
 * nullable, so it can report that no config is present, and OnActivation hands a config to each
 * ConfigUpdateHandler subscriber. LibraryVersion and LibraryApiLevel expose the SDK's own version
 * values.
 */
using System;
using System.Collections.Generic;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000005")]
public interface IYandexAppMetrica
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x14000002")]
    event ConfigUpdateHandler OnActivation;
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x17000005")]
    YandexAppMetricaConfig? ActivationConfig {
        [Il2CppDummyDll.TokenAttribute(Token = "0x600002D")]
        get;
    }

    [Il2CppDummyDll.TokenAttribute(Token = "0x600002E")]
    void ActivateWithConfiguration(YandexAppMetricaConfig config);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x600002F")]
    void ResumeSession();
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000030")]
    void PauseSession();

    [Il2CppDummyDll.TokenAttribute(Token = "0x6000031")]
    void ReportEvent(string message);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000032")]
    void ReportEvent(string message, IDictionary<string, object> parameters);
    
    /// <summary>
    /// Same event name as the other overloads, but the parameters come as a prebuilt JSON string
    /// instead of a dictionary.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000033")]
    void ReportEvent(string message, string json);

    [Il2CppDummyDll.TokenAttribute(Token = "0x6000034")]
    void ReportError(string condition, string stackTrace);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000035")]
    void ReportError(string groupIdentifier, string condition, string stackTrace);
    
    /// <summary>
    /// Takes an Exception object in place of separate condition and stack trace strings.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000036")]
    void ReportError(string groupIdentifier, string condition, Exception exception);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000037")]
    void SetLocationTracking(bool enabled);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000038")]
    void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x17000006")]
    string LibraryVersion {
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000039")]
        get;
    }
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x17000007")]
    int LibraryApiLevel {
        [Il2CppDummyDll.TokenAttribute(Token = "0x600003A")]
        get;
    }

    [Il2CppDummyDll.TokenAttribute(Token = "0x600003B")]
    void SetUserProfileID(string userProfileID);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x600003C")]
    void ReportUserProfile(YandexAppMetricaUserProfile userProfile);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x600003D")]
    void ReportRevenue(YandexAppMetricaRevenue revenue);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x600003E")]
    void SetStatisticsSending(bool enabled);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x600003F")]
    void SendEventsBuffer();
    
    /// <summary>
    /// The result comes through the callback instead of a return value, with a nullable
    /// YandexAppMetricaRequestDeviceIDError beside the ID string.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000040")]
    void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000041")]
    void ReportReferralUrl(string referralUrl);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000042")]
    void ReportAppOpen(string deeplink);
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000043")]
    void PutErrorEnvironmentValue(string key, string value);
    
    /// <summary>
    /// The outcome arrives as a YandexAppMetricaRequestTrackingStatus passed to the callback.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000044")]
    void RequestTrackingAuthorization(Action<YandexAppMetricaRequestTrackingStatus> action);
}
