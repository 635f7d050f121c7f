using System;
using System.Windows.Forms;

namespace Meldator
{
  /// <summary>
  /// Result of CheckKey. UNKNOWN is returned when the state cannot be decided.
  /// </summary>
  public enum LicenseKeyState
  {
    VALID_TEMP,
    EXPIRED_TEMP,
    VALID_PERM,
    UNKNOWN
  }

  /// <summary>
  /// Saved window placement: position, size and window state, used to restore a form.
  /// </summary>
  internal struct LocationAndSize
  {
    public int xLoc;
    public int yLoc;
    public int width;
    public int height;
    public FormWindowState state;
  }

  public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

  public enum eCommMsgType
  {
    /// <summary>
    /// A message that notified the user that a socket operation has completed
    /// </summary>
    CT_GENERALWARNING,

    /// <summary>
    /// A message that notified the user that an error occured during a socket operation
    /// </summary>
    CT_GENERALERROR,

    /// <summary>
    /// A message that notified the user that a socket operation was attempted but a connection was not open.
    /// </summary>
    CT_CONNECTIONERROR,

    /// <summary>
    /// A message that notified the user that an error occured during socket transmission
    /// </summary>
    CT_SENDERROR,

    /// <summary>
    /// A message that notified the user that a remote system was unavailable or that transmission time has exceed the system time out setting.
    /// </summary>
    CT_SENDTIMEOUT,

    /// <summary>
    /// A message that notified the user that an error occured during reciept of return data from the remove conversation
    /// </summary>
    CT_RECEIVEERROR,

    /// <summary>
    /// A message that notified the user that a remote system was unavailable or that the receive time has exceed the system time out setting.
    /// </summary>
    CT_RECEIVETIMEOUT,

    /// <summary>
    /// A message that notified the user that a socket operation was successfull
    /// </summary>
    CT_INFORMATIONAL
  }


  /// <summary>
  /// Dock side for a window. NONE leaves it undocked.
  /// </summary>
  public enum eDockType
  {
    NONE,
    TOP,
    BOTTOM,
    LEFT,
    RIGHT
  }


  public enum eMsgType
  {
    /// <summary> Displays an informational message box.  MessageBog title is "Information
    /// </summary>
    INFO,

    /// <summary> Displays a confirmation message box.  MessageBox title is "Confirm
    /// </summary>
    CONFIRMATION,

    /// <summary> Displays a warning message box.  MessageBox title is "Warning
    /// </summary>
    WARNING,

    /// <summary> Displays an error message box.  MessageBox title is "Error
    /// </summary>
    ERROR,

    /// <summary> Displays an exception message box with a message concerning an exception event.  MessageBox title is "Exception
    /// </summary>
    EXCEPTION
  }

  /// <summary>
  /// Button choices for a message box. NONE is returned when no button was chosen.
  /// </summary>
  public enum eOptType
  {
    /// <summary> Presents the user with an "OK" button on the message box
    /// </summary>
    OK,

    /// <summary> Presents the user with an "CANCEL" button on the message box
    /// </summary>
    CANCEL,

    /// <summary> Presents the user with a "RETRY" button on the message box
    /// </summary>
    RETRY,

    /// <summary> Presents the user with a "YES" button on the message box
    /// </summary>
    YES,

    /// <summary> Presents the user with a "NO" button on the message box
    /// </summary>
    NO,

    /// <summary> Indicates that the user selected no action (capped button)
    /// </summary>
    NONE,
  }

  public enum eSocketMsgType
  {
    /// <summary>
    /// undefined type
    /// </summary>
    NONE,

    /// <summary>
    /// defines a message as being a request to send data across a communication line
    /// </summary>
    SEND,

    /// <summary>
    /// defines a message as being a response recieved from a communication line.
    /// </summary>
    RECEIVE,

    /// <summary>
    /// defines a message as one that could not be sent or received.
    /// </summary>
    FAILED
  }
}
