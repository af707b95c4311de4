/// <summary>
/// Two text sizes: Normal has value 0 and Large has value 1.
/// </summary>
public enum TextSize
{
    Normal,
    Large,
}
