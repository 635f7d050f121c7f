/*
 * Wraps MessageBox.Show behind a confirmation-style interface. The caller names up to two button
 * options, and ShowDialog maps the supported pairs onto MessageBoxButtons, using the same caption
 * for every box.
 */
using System;
using System.Windows.Forms;

namespace Meldator
{
  public class CMsgBox : IDisposable
  {
    private eMsgType m_eMsgType;
    private string m_sMessage;
    private eOptType m_eFirstBtnOpt;
    private eOptType m_eSecondBtnOpt;

    public CMsgBox(eMsgType eMsgType, string sMsg, bool bShowChk, eOptType eButtonOpt)
    {
      m_eMsgType = eMsgType;
      m_sMessage = sMsg;
      m_eFirstBtnOpt = eButtonOpt;
      m_eSecondBtnOpt = eOptType.NONE;
    }

    public CMsgBox(eMsgType eMsgType, string sMsg, bool bShowChk, eOptType eFirstBtnOpt, eOptType eSecondBtnOpt):
      this(eMsgType, sMsg, bShowChk, eFirstBtnOpt)
    {
      m_eSecondBtnOpt = eSecondBtnOpt;
    }

    /// <summary>
    /// Only OK/Cancel, Retry/Cancel and Yes/No, in that order, are mapped; any other combination,
    /// including every one-button form, shows a plain OK box. For example, YES then NO returns
    /// DialogResult.Yes or DialogResult.No.
    /// </summary>
    public DialogResult ShowDialog()
    {
      DialogResult Result;
      if (m_eFirstBtnOpt == eOptType.OK && m_eSecondBtnOpt == eOptType.CANCEL)
      {
        Result = MessageBox.Show(m_sMessage, "Presto", MessageBoxButtons.OKCancel);
      }
      else if (m_eFirstBtnOpt == eOptType.RETRY && m_eSecondBtnOpt == eOptType.CANCEL)
      {
        Result = MessageBox.Show(m_sMessage, "Presto", MessageBoxButtons.RetryCancel);
      }
      else if (m_eFirstBtnOpt == eOptType.YES && m_eSecondBtnOpt == eOptType.NO)
      {
        Result = MessageBox.Show(m_sMessage, "Presto", MessageBoxButtons.YesNo);
      }
      else
      {
        Result = MessageBox.Show(m_sMessage, "Presto");
      }
      return Result;
    }

    /// <summary>
    /// There is nothing to release; implementing the interface lets callers wrap the box in using.
    /// </summary>
    void IDisposable.Dispose()
    {

    }
  }
}
