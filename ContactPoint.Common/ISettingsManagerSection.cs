namespace ContactPoint.Common
{
    /// <summary>
    /// One named area of the settings; values are kept as text in the invariant culture.
    /// </summary>
    public interface ISettingsManagerSection
    {
        T GetValueOrDefault<T>(string name, T defaultValue);
        void SetValue<T>(string name, T value);
    }
}
