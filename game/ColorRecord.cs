/// <summary>
/// Integer red, green and blue channels that ColorData scales by 255.
/// </summary>
public class ColorRecord
{
    public int r;
    public int g;
    public int b;
}
