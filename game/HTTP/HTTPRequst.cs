/*
 * Declares custom HTTP status codes for timeouts and unknown errors, plus request states.
 */
namespace HTTP
{
    public enum CustomHttpStatus
    {
        ConnectionTimeout = 598,
        UnknownError      = 599,
    }

    /// <summary>
    /// 通信の状態
    /// </summary>
    public enum RequestState
    {
        Waiting,
        Reading,
        Done,
    }
}
