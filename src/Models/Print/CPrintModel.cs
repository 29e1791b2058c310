using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using IxtaVia.Helpers;

namespace IxtaVia.Models.Print
{
  /// <summary>
  /// Lists local and connected printers sorted by FullName. Keeps per-printer offsets in
  /// millimetres under the user's registry, in a subkey named after print server and queue.
  /// </summary>
  public class CPrintModel
  {
    // Instance RegistryHelper
    private RegistryHelper m_oRegistryHelper;

    // Stores list of available printers, important: no entry means no printer installed
    public ReadOnlyObservableCollection<PrintQueue> m_oPrintQueueCollection;

    // Stores currently selected printer
    public PrintQueue m_oPrintQueueSelected;

    public double m_dOffsetXmm;
    public double m_dOffsetYmm;


    /// <summary>
    /// Constructor, stores list of available printers, important: no entry means no printer installed
    /// </summary>
    public CPrintModel()
    {
      m_dOffsetXmm = 0;
      m_dOffsetYmm = 0;

      // Any failure here is swallowed. With no printers or no default printer, the collection or
      // the selection can stay null, and the methods below then fail inside their own try blocks.
      try
      {
        // Create instance of RegistryHelper by setting entry point
        m_oRegistryHelper = new RegistryHelper( @"\Nortetor-Verlag\PRILALIN-Print\1.0" );
        // Create instance LocalPrintServer which representents the print server on the local computer
        LocalPrintServer localPrintServer = new LocalPrintServer();

        //list of printer types to enumerate, containing local and network printers
        EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections };

        // Stores currently installed Queues (printers) 
        PrintQueueCollection queCollectionOriginal;

        // Stores private instance of Printe Queue but sorted alphabetically
        ObservableCollection<PrintQueue> oPrintQueueSorted;

        //Create list of currently installed print queues (printers) which is enumerated by enumerationFlags
        queCollectionOriginal = localPrintServer.GetPrintQueues(enumerationFlags);

        //Sort print queue alphabetically
        oPrintQueueSorted = new ObservableCollection<PrintQueue>(queCollectionOriginal.OrderBy(oPrinter => oPrinter.FullName));

        // Create a print queue collection which is read only to stop modification of the collection
        m_oPrintQueueCollection = new ReadOnlyObservableCollection<PrintQueue>(oPrintQueueSorted);

        // Stores the print que that is registered as the default printer i.e. user default
        PrintQueue DefaultPrinterQueue = LocalPrintServer.GetDefaultPrintQueue();
        
        // Find default printer in list of printers and select it
        PrinterSelect( DefaultPrinterQueue.FullName );

      }
      catch (Exception)
      {
        // do nothing
      }

    }

    /// <summary>
    /// Selects the printer with the given name, otherwise falls back to the first printer in the list
    /// </summary>
    public bool PrinterSelect( string strPrinterName )
    {
      // The name match is exact and case-sensitive, and only a match returns true. Otherwise an
      // earlier selection is kept, and only a null selection falls back to the first printer. An
      // empty list makes First() throw; that is caught, so the selection stays null.
      bool bResult = false;

      try
      {
        foreach ( PrintQueue oPrinter in m_oPrintQueueCollection ) // Process all printers to find the right them based on printer name
        {
          if ( oPrinter.FullName == strPrinterName )
          {
            // set local member with print que selected, this is needed to preview and print the job
            m_oPrintQueueSelected = oPrinter;
            bResult = true;
            break;
          }
        }

        // In case no printer is selected yet, use the first one
        if ( m_oPrintQueueSelected == null ) m_oPrintQueueSelected = m_oPrintQueueCollection.First();

      }
      catch (Exception)
      {
        // do nothing
      }

      return bResult;
    }


    public bool PrinterAdjustmentLoad()
    {
      bool bResult = false;

      // Load registry values for current printer
      try
      {
        // Trim('\\') drops the leading backslashes of a server name, so "\\srv01" becomes the
        // single key segment "srv01" under \Print.
        if (m_oRegistryHelper.RegistryKeyExists(m_oPrintQueueSelected.Name, RegistryHelper.SearchMode.UserOnly, @"\Print\" + m_oPrintQueueSelected.HostingPrintServer.Name.Trim( '\\' )))
        {
          m_dOffsetXmm = Convert.ToDouble(m_oRegistryHelper.RegistryValueStringGet("OffsetHorizontal", RegistryHelper.SearchMode.UserOnly, @"\Print\" + m_oPrintQueueSelected.HostingPrintServer.Name.Trim( '\\' ) + @"\" + m_oPrintQueueSelected.Name));
          m_dOffsetYmm = Convert.ToDouble(m_oRegistryHelper.RegistryValueStringGet("OffsetVertical", RegistryHelper.SearchMode.UserOnly, @"\Print\" + m_oPrintQueueSelected.HostingPrintServer.Name.Trim('\\') + @"\" + m_oPrintQueueSelected.Name));

          bResult = true;
        }
        else
        {
          // No printer key found, set defaults & return false
          m_dOffsetXmm = 0;
          m_dOffsetYmm = 0;
          bResult = false;
        }
      }
      catch (Exception e)
      {
        // Set defaults
        m_dOffsetXmm = 0;
        m_dOffsetYmm = 0;

        bResult = false;

        throw e;
      }

      return bResult;
    }

    public bool PrinterAdjustmentSave()
    {
      // Save registry values for current printer
      try
      {
        // The two values are written separately. A failure on the second returns false with the
        // first already stored.
        m_oRegistryHelper.RegistryValueSet("OffsetHorizontal", m_dOffsetXmm, RegistryHelper.SearchMode.UserOnly, @"\Print\" + m_oPrintQueueSelected.HostingPrintServer.Name.Trim( '\\' ) + @"\" + m_oPrintQueueSelected.Name);
        m_oRegistryHelper.RegistryValueSet("OffsetVertical", m_dOffsetYmm, RegistryHelper.SearchMode.UserOnly, @"\Print\" + m_oPrintQueueSelected.HostingPrintServer.Name.Trim( '\\' ) + @"\" + m_oPrintQueueSelected.Name);
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    public bool PrinterAdjustmentDelete()
    {
      // Set to default
      m_dOffsetXmm = 0;
      m_dOffsetYmm = 0;

      // Delete registry values/keys
      try
      {
        m_oRegistryHelper.RegistryKeyDelete(m_oPrintQueueSelected.HostingPrintServer.Name.Trim('\\') + @"\" + m_oPrintQueueSelected.Name, @"\Print");
      }
      catch (Exception)
      {
        return false;
      }

      return true;

    }

  }
}
