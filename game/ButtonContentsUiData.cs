/// <summary>
/// A button caption: by default a caption id to look up, or literal text when isCapId is false.
/// </summary>
public class ButtonContentsUiData : IUiData
{
    public string _capIdOrCap { get; private set; }
    public bool _isCapId { get; private set; }

    public ButtonContentsUiData(string capIdOrCap, bool isCapId = true)
    {
        _capIdOrCap = capIdOrCap;
        _isCapId = isCapId;
    }
}
