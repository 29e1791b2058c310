using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;

namespace IxtaVia.Helpers
{
    /// <summary>
    /// Prints WPF elements as fixed pages through an XPS writer, always laid out in landscape.
    /// </summary>
    public static class PrintHelper
    {
        /// <summary>Gets size of paper in fact it gets printable area / in pixels at 96 dpi</summary>
        public static Size PrintSizeGet(PrintQueue oPrinter)
        {
            Size oSize = new Size();

            try
            {
                // landscape page: width and height of the media size are swapped
                PrintTicket oPrintTicket = oPrinter.DefaultPrintTicket;
                // Width and height of the media size are swapped for landscape: a 210 x 297 media
                // size gives a 297 wide by 210 high area.
                oPrintTicket.PageOrientation = PageOrientation.Landscape;
                // PageMediaSize values are nullable; when one is missing the cast throws and the
                // size is returned as 0 x 0.
                oSize.Height = (double)oPrintTicket.PageMediaSize.Width;
                oSize.Width = (double)oPrintTicket.PageMediaSize.Height;
            }
            catch (Exception)
            {
                // exception ignored
                oSize.Height = 0;
                oSize.Width = 0;
            }

            return (oSize);
        }

        public static void Print(PrintQueue oPrinter, PrintTicket oPrintTicket, UIElement oPageContentControl)
        {
            // One element becomes one fixed page in a single-document sequence.
            Print(oPrinter, oPrintTicket, new UIElement[] { oPageContentControl });
        }

        /// <summary>
        /// Each element in the list becomes one page, in list order, within a single document. An
        /// empty list adds no pages.
        /// </summary>
        public static void Print(PrintQueue oPrinter, PrintTicket oPrintTicket, IEnumerable<UIElement> oPageContentControlList, bool bDuplex = false)
        {
            try
            {
                FixedDocumentSequence oFixedDocumentSequence = DocumentCreate(oPrintTicket, oPageContentControlList);

                XpsDocumentWriter oXpsDocumentWriter = PrintQueue.CreateXpsDocumentWriter(oPrinter);

                // save pages from documentfixedsequence to printer queue
                oXpsDocumentWriter.Write(oFixedDocumentSequence, oPrintTicket);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The document that Print sends: one landscape page of the ticket's media size for each
        /// element, in list order. The print preview shows it as it is.
        /// </summary>
        public static FixedDocumentSequence DocumentCreate(PrintTicket oPrintTicket, IEnumerable<UIElement> oPageContentControlList)
        {
            FixedDocumentSequence oFixedDocumentSequence = new FixedDocumentSequence();
            FixedDocument oFixedDocument = new FixedDocument();

            DocumentReference oDocumentReference = new DocumentReference();
            oDocumentReference.BeginInit();
            // FixedDocument into DocumentReference
            oDocumentReference.SetDocument(oFixedDocument);
            oDocumentReference.EndInit();
            // DocumentReference into Fixeddocumentsequence
            oFixedDocumentSequence.References.Add(oDocumentReference);

            foreach (UIElement oPageContentControl in oPageContentControlList)
            {
                FixedPage oFixedPage = new FixedPage();
                PageContent oPageContent = new PageContent();

                try
                {
                    // Swapped as in PrintSizeGet; if the ticket has no media size, the page keeps
                    // its default size.
                    oFixedPage.Height = (double)oPrintTicket.PageMediaSize.Width;
                    oFixedPage.Width = (double)oPrintTicket.PageMediaSize.Height;
                }
                catch (Exception)
                {
                    // exception ignored
                }

                // A WPF element can have only one visual parent, so an element already in a tree
                // throws here.
                oFixedPage.Children.Add(oPageContentControl); // data
                oPageContent.Child = oFixedPage;
                oFixedDocument.Pages.Add(oPageContent);
            }

            oFixedDocumentSequence.PrintTicket = oPrintTicket;
            return oFixedDocumentSequence;
        }
    }
}
