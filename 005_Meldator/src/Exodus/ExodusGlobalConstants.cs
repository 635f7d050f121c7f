namespace Exodus
{

  /// <summary>
  /// Read timeouts are multiples of SetDataTimeOut. WAIT_EXTENDED waits 8 times as long, so a
  /// 5-second setting gives 40 seconds. WAIT_ONE, the default, waits one multiple. WAIT_FOREVER
  /// never times out.
  /// </summary>
  public enum ESocketDataWait
  {
    /// <summary>
    /// waits until a return of data is received
    /// </summary>
    WAIT_FOREVER,

    /// <summary>
    /// waits a period of time equal to 8 times the SetDataTimeOut setting for return of data
    /// </summary>
    WAIT_EXTENDED,

    /// <summary>
    /// waits a period of time equal to one times the SetDataTimeOut setting for return of data ** default setting
    /// </summary>
    WAIT_ONE,

    /// <summary>
    /// returns no data to the caller
    /// </summary>
    NO_WAIT
  }

  /// <summary> 5250 TELNET conversation versions of the private
  /// socket methods available within the Exodus Class;
  /// </summary>
  public enum eConvStatus
  {
    /// <summary> conversation connection to remote node is established
    /// (returned only in conjunction with exceptions)
    /// </summary>
    ACTIVE,

    /// <summary> conversation connection to remote node does not exist
    /// </summary>
    INACTIVE,

    /// <summary> 5250 <S>+<BKEY><2><3> - major response with exit confirmation and user sign-off
    /// </summary>
    EXIT,

    /// <summary> 5250 <S>+<BKEY><OPER> - major response with exception key used as an enter key
    /// </summary>
    LEVELCHECK,

    /// <summary> 5250 <S>+<SBA><SBA>   - minor response with exception key used as an enter key
    /// </summary>
    EXPCODE,

    /// <summary> 5250 <S><ESC><=C><G>  - minor response with authentication failure
    /// </summary>
    BAD_USRPASS,

    /// <summary> 5250 <S><ESC><=C><A>  - minor response with timeout
    /// </summary>
    TIMEOUT,

    /// <summary> 5250 <S><ESC><=C> - minor response with end of session by locked AS/400 user profile
    /// </summary>
    LOCKED,

    /// <summary> 5250 <S>Null or no data - minor response with end of session by unknown AS/400 user profile
    /// </summary>
    CONN_ERROR,

    /// <summary> CSV-FILE_GET|STATUS_NOT_SENT OR CSV-FILE_PUT|STATUS_NOT_RCVD   - minor response with an AS/400 file operation general error
    /// </summary>
    GEN_ERROR,

    /// <summary> CSV-FILE_GET|STATUS_NOT_SENT OR CSV-FILE_PUT|STATUS_NOT_RCVD   - minor response with an AS/400 file operation general error
    /// </summary>
    INIT_ERROR,

    /// <summary> The selected system is unavailable for 5250 connection
    /// </summary>
    UNAVAILABLE,

    /// <summary> A connection to 5250 TELNET was cancelled
    /// </summary>
    CANCELLED,

    /// <summary> The 5250 device of the session reported an error
    /// </summary>
    DEVICE_ERROR,

    /// <summary> The remote system reported an error
    /// </summary>
    SYS_ERROR
  }

}
