// Stand-in for the AppMetrica SDK's YandexAppMetricaUserProfile: a user profile sent to the analytics service.
public class YandexAppMetricaUserProfile
{
}
