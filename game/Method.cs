/// <summary>
/// HTTPメソッド
/// </summary>
public enum Method
{
    /// <summary>
    /// One entry per HTTP verb a request can use.
    /// </summary>
    GET, 
    POST,
    PUT,
    DELETE
}
