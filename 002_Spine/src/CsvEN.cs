/// <summary>
/// String table ids named after their English text.
/// </summary>
public enum CsvEN
{
    Activity_End = 12044,
}
