/// <summary>
/// A value type with no fields, so it carries no data.
/// </summary>
public struct SettingData
{
}
