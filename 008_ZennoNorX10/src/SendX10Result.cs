/*
 * Pairs a sent X10Message with a flag that says whether sending succeeded; Result and Success
 * return the same value.
 */
namespace ZennoNor.X10
{
  /// <summary>
  /// stores the result of sending a X10 Message
  /// </summary>
  public class SendX10Result
  {
    private X10Message _message;
    private bool _result;

    public SendX10Result(X10Message originalMessage, bool result)
    {
      _message = originalMessage;
      _result = result;
    }

    public X10Message OriginalMessage
    {
      get { return _message; }
    }

    public bool Result
    {
      get { return _result; }
    }

    public bool Success
    {
      get { return _result; }
    }


    /// <summary>
    /// Lets callers test a send directly, as in if (result).
    /// </summary>
    public static implicit operator bool(SendX10Result res)
    {
      return res.Success;
    }

  }
}
