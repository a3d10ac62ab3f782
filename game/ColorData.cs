/// <summary>
/// An RGB color in the 0 to 1 range. From a record, each channel is divided by 255, so 255, 51, 0
/// becomes 1, 0.2, 0, and all-zero becomes white.
/// </summary>
public class ColorData
{
    public ColorData(float r, float g, float b)
    {
        _r = r;
        _g = g;
        _b = b;
    }

    public ColorData(ColorRecord record)
    {
        if (record.r == 0 && record.g == 0 && record.b == 0)
        {
            _r = 1.0f;
            _g = 1.0f;
            _b = 1.0f;
        }
        else
        {
            _r = record.r/255.0f;
            _g = record.g/255.0f;
            _b = record.b/255.0f;
        }
    }

    public float _r { get; private set; }
    public float _g { get; private set; }
    public float _b { get; private set; }

    public static ColorData White
    {
        get { return new ColorData(1.0f, 1.0f, 1.0f); }
    }
}
