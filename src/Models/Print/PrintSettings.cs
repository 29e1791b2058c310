/*
 * Plain holder, without any methods, for a print ticket, a printer name, a page-sides choice and
 * two flags.
 */
using System.Printing;
using IxtaVia.ViewModels.Dialogs;

namespace IxtaVia.Models.Print
{
  public class PrintSettings
  {
    #region Class variables

    public PrintTicket m_oPrintTicket;

    public string m_strPrinterName;

    public PrintDialogViewModel.ePageSides m_oPageSidesSelected;
    public bool m_bBacksideReverse;
    public bool m_bDuplexManual;

    #endregion

  }
}
