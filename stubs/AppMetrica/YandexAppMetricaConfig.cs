// Stand-in for the AppMetrica SDK's YandexAppMetricaConfig: the activation settings, with its Coordinates value type.
public struct YandexAppMetricaConfig
{
    public struct Coordinates
    {
    }
}
