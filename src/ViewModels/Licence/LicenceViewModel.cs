using IxtaVia.CustomControls;
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace IxtaVia.ViewModels.Licence
{
    /// <summary>
    /// ViewModel class for Data Model of the Licence form
    /// </summary>
    class LicenceViewModel : CViewModelInputBase
    {
        #region MemberVariables
        /// <summary>
        /// Reference to Data Model of the Licence form
        /// </summary>
        LicenceModel m_oLicenceModel;

        /// <summary>
        /// Reference to array for the ViewModels of the licence univerasl form pages
        /// </summary>
        CPageViewModelBase[] m_oPageViewModel;

        /// <summary>
        /// Variable to store the current element with generated keyboard focus event
        /// </summary>
        private IInputElement m_oElementFocusedStore;

        /// <summary>
        /// Variable to store the current property state of the TextFormatting control group
        /// </summary>
        private bool m_bMultilineEditSelected;

        /// <summary>
        /// Variable to store the selected font family of WPF form
        /// </summary>
        private FontFamily m_oElementFocusedFontFamily;

        /// <summary>
        /// Variable to store the selected font size of WPF form
        /// </summary>
        private int m_nElementFocusedFontSize;

        /// <summary>
        /// Variable to store the selected font bold state of WPF form
        /// </summary>
        private bool m_bElementFocusedStateBold;

        /// <summary>
        /// Variable to store the selected font italic state of WPF form
        /// </summary>
        private bool m_bElementFocusedStateItalic;

        /// <summary>
        /// Variable to store the selected font underline state of WPF form
        /// </summary>
        private bool m_bElementFocusedStateUnderline;

        /// <summary>
        /// ZoomValues array
        /// </summary>
        private static readonly double[] c_oZoomValues = new double[] { Double.NaN /* is auto */, .25, .33, .5, .75, 1, 1.25, 1.5, 1.75, 2, 4 };

        /// <summary>
        /// Sorted list with the available fonts
        /// </summary>
        public IOrderedEnumerable<FontFamily> m_oFontFamilyValues
        {
            get
            {
                try
                {
                    // The families are ordered by Source, so the list is alphabetical. The query
                    // is deferred, so it is rebuilt and re-run each time the property is read.
                    return (from x in Fonts.SystemFontFamilies
                            orderby x.Source
                            select x);
                }
                catch (Exception)
                {
                }
                // Null is returned only when building the query threw.
                return (null);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// VariableTextFormattingListItem-list with the available font sizes
        /// </summary>
        public ObservableCollection<int> m_oFontSizeValues { get; private set; }

        /// <summary>
        /// Default zoom value (auto)
        /// </summary>
        public double m_oZoomDefault
        {
            // NaN means "auto" and matches the first entry of the zoom list. NaN never equals
            // itself, so it has to be tested with Double.IsNaN, not ==.
            get { return (Double.NaN); }
        }

        /// <summary>
        /// ZoomList-list with the available zoom options
        /// </summary>
        public ObservableCollection<KeyValuePair<string, double>> m_oZoomValues { get; private set; }
        #region Pages
        /// <summary>
        /// Reference to the page 1 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage1ViewModel
        {
            // The array is 0-based while nPageIndex is 1-based, so page 1 is slot 0.
            get { return (m_oPageViewModel[0]); }
        }

        /// <summary>
        /// Reference to the page 2 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage2ViewModel
        {
            get { return (m_oPageViewModel[1]); }
        }

        /// <summary>
        /// Reference to the page 3 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage3ViewModel
        {
            // Slots 2 to 4 are only filled for the licence types listed in the constructor. For
            // any other type this returns null.
            get { return (m_oPageViewModel[2]); }
        }

        /// <summary>
        /// Reference to the page 4 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage4ViewModel
        {
            get { return (m_oPageViewModel[3]); }
        }

        /// <summary>
        /// Reference to the page 5 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage5ViewModel
        {
            get { return (m_oPageViewModel[4]); }
        }

        /// <summary>
        /// Reference to the page 6 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage6ViewModel
        {
            get { return (m_oPageViewModel[5]); }
        }

        /// <summary>
        /// Reference to the page 7 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage7ViewModel
        {
            get { return (m_oPageViewModel[6]); }
        }

        /// <summary>
        /// Reference to the page 8 view model of the universal form
        /// </summary>
        public CViewModelBase m_oPage8ViewModel
        {
            get { return (m_oPageViewModel[7]); }
        }

        /// <summary>
        /// Property for the background image
        /// </summary>
        public byte[] m_oBackground
        {
            // The background image is read straight from the model and has no setter here.
            get { return (m_oLicenceModel.m_oBackground); }
        }
        #endregion

        #region FormattingControlProperties
        /// <summary>
        /// Property for determing the formatting panel
        /// </summary>
        public bool m_bFormattingControlsEnabled
        {
            // True exactly while a MultilineEdit holds keyboard focus. KeyboardFocusCommandExecute
            // sets it on every focus change.
            get { return (m_bMultilineEditSelected); }
            protected set { PropertySet(ref m_bMultilineEditSelected, value); }
        }

        /// <summary>
        /// Font family property for the formatting panel
        /// </summary>
        public FontFamily m_oFormattingFontFamily
        {
            get { return (m_oElementFocusedFontFamily); }
            set
            {
                // The font is pushed to the control only when PropertySet returns true. If the
                // stored element is not a MultilineEdit, the cast throws and is caught. The panel
                // then keeps the new value but no control changes. Afterwards focus goes back to
                // the stored element, so picking a font from the panel does not leave the text
                // control unfocused.
                if (PropertySet(ref m_oElementFocusedFontFamily, value))
                {
                    try
                    {
                        ((MultilineEdit)m_oElementFocusedStore).m_oFontFamily = value;
                    }
                    catch { }
                }

                // Set focus on text-control
                m_oElementFocusedStore.Focus();
            }
        }

        /// <summary>
        /// Font size property for the formatting panel
        /// </summary>
        public int m_nFormattingFontSize
        {
            get { return (m_nElementFocusedFontSize); }
            set
            {
                // Sizes are in points, matching m_nFontSizePt on the control. Focus is handed back
                // to the text control in the same way as for the font family.
                if (PropertySet(ref m_nElementFocusedFontSize, value))
                {
                    try
                    {
                        ((MultilineEdit)m_oElementFocusedStore).m_nFontSizePt = value;
                    }
                    catch { }
                }

                // Set focus on text-control
                m_oElementFocusedStore.Focus();
            }
        }

        /// <summary>
        /// Bold property for the formatting panel
        /// </summary>
        public bool m_bFormattingStateBold
        {
            get { return (m_bElementFocusedStateBold); }
            set
            {
                // Unlike the font family and size setters, the bold, italic and underline setters
                // do not move focus back to the text control.
                if (PropertySet(ref m_bElementFocusedStateBold, value))
                {
                    try
                    {
                        ((MultilineEdit)m_oElementFocusedStore).m_bStateBold = value;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Italic property for the formatting panel
        /// </summary>
        public bool m_bFormattingStateItalic
        {
            get { return (m_bElementFocusedStateItalic); }
            set
            {
                if (PropertySet(ref m_bElementFocusedStateItalic, value))
                {
                    try
                    {
                        ((MultilineEdit)m_oElementFocusedStore).m_bStateItalic = value;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Underline property for the formatting panel
        /// </summary>
        public bool m_bFormattingStateUnderline
        {
            get { return (m_bElementFocusedStateUnderline); }
            set
            {
                if (PropertySet(ref m_bElementFocusedStateUnderline, value))
                {
                    try
                    {
                        ((MultilineEdit)m_oElementFocusedStore).m_bStateUnderline = value;
                    }
                    catch { }
                }
            }
        }
        #endregion

        /// <summary>
        /// Property for the field 0.0 of the licence form - Registration number of the licence
        /// </summary>
        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public string m_strIdentifier
        {
            // Required here blocks saving while empty. A registration number that already exists
            // is caught later by the database, as result code 60000 in Save.
            get { return (m_oLicenceModel.m_strIdentifier); }
            set { PropertySet(ref m_oLicenceModel.m_strIdentifier, value); }
        }
        #endregion

        #region Constructor 
        /// <summary>
        /// Constructor for the LicenceViewModel class
        /// </summary>
        /// @param[in] oLicenceModel     Reference to Data Model of a licence form 
        public LicenceViewModel(LicenceModel oLicenceModel)
        {
            try
            {
                // The page array always has 8 slots. Pages 1, 2, 6, 7 and 8 are built for every
                // licence type; pages 3 to 5 depend on the type.
                m_oLicenceModel = oLicenceModel;

                // Create ViewModel for all form pages
                m_oPageViewModel = new CPageViewModelBase[8];
                // Each cast expects the model's page array to hold the matching page type at that
                // index. A mismatch throws InvalidCastException, the catch swallows it, and the
                // rest of the constructor, including the commands, is not set up.
                m_oPageViewModel[0] = new Page1ViewModel(m_oLicenceModel.m_bPrint, (Page1Model)m_oLicenceModel.m_oPageModel[0], m_oLicenceModel.m_oLicenceType);
                // Page 2 also gets the personnel model, because the holder's names, birth data and
                // picture are stored there rather than in the page model.
                m_oPageViewModel[1] = new Page2ViewModel(m_oLicenceModel.m_bPrint, (Page2Model)m_oLicenceModel.m_oPageModel[1], m_oLicenceModel.m_oPersonnelModel, m_oLicenceModel.m_oLicenceType);
                m_oPageViewModel[5] = new Page6ViewModel(m_oLicenceModel.m_bPrint, (Page6Model)m_oLicenceModel.m_oPageModel[5], m_oLicenceModel.m_oLicenceType);
                m_oPageViewModel[6] = new Page7ViewModel(m_oLicenceModel.m_bPrint, (Page7Model)m_oLicenceModel.m_oPageModel[6], m_oLicenceModel.m_oLicenceType);
                m_oPageViewModel[7] = new Page8ViewModel(m_oLicenceModel.m_bPrint, (Page8Model)m_oLicenceModel.m_oPageModel[7], m_oLicenceModel.m_oLicenceType);


                // Some fields are not shown in FA20
                switch (m_oLicenceModel.m_oLicenceType)
                {
                    // These types use the standard page 3 to 5 view models. Any type not listed
                    // here or under FA20 leaves slots 2 to 4 null.
                    case LicenceModel.eLicenceType.FA12:
                    case LicenceModel.eLicenceType.FA13:
                    case LicenceModel.eLicenceType.FA14:
                    case LicenceModel.eLicenceType.FA15:
                    case LicenceModel.eLicenceType.FA16:
                    case LicenceModel.eLicenceType.FA18:
                    case LicenceModel.eLicenceType.FA22:
                        m_oPageViewModel[2] = new Page3ViewModel(m_oLicenceModel.m_bPrint, (Page3Model)m_oLicenceModel.m_oPageModel[2], m_oLicenceModel.m_oLicenceType);
                        m_oPageViewModel[3] = new Page4ViewModel(m_oLicenceModel.m_bPrint, (Page4Model)m_oLicenceModel.m_oPageModel[3], m_oLicenceModel.m_oLicenceType);
                        m_oPageViewModel[4] = new Page5ViewModel(m_oLicenceModel.m_bPrint, (Page5Model)m_oLicenceModel.m_oPageModel[4], m_oLicenceModel.m_oLicenceType);
                        break;

                    case LicenceModel.eLicenceType.FA20:
                        // FA20 has its own page 3 to 5 models and view models, which show
                        // different fields.
                        m_oPageViewModel[2] = new Page3FA20ViewModel(m_oLicenceModel.m_bPrint, (Page3FA20Model)m_oLicenceModel.m_oPageModel[2], m_oLicenceModel.m_oLicenceType);
                        m_oPageViewModel[3] = new Page4FA20ViewModel(m_oLicenceModel.m_bPrint, (Page4FA20Model)m_oLicenceModel.m_oPageModel[3], m_oLicenceModel.m_oLicenceType);
                        m_oPageViewModel[4] = new Page5FA20ViewModel(m_oLicenceModel.m_bPrint, (Page5FA20Model)m_oLicenceModel.m_oPageModel[4], m_oLicenceModel.m_oLicenceType);
                        break;
                }

                // Initialize command 
                SaveCommand = new CDelegateCommand(SaveCommandExecute);
                CancelCommand = new CDelegateCommand(CancelCommandExecute);
                KeyboardFocusCommand = new CDelegateCommand(KeyboardFocusCommandExecute);

                // Preset range list of the font size 
                m_oFontSizeValues = new ObservableCollection<int>();
                // The sizes are copied from the shared constant list into an observable collection
                // so the formatting panel can bind to them.
                foreach (int oFontSize in CConstantHelper.c_oFontSizeValues)
                {
                    m_oFontSizeValues.Add(oFontSize);
                }

                // Preset range list of the zoom factor
                m_oZoomValues = new ObservableCollection<KeyValuePair<string, double>>();
                foreach (double dblZoom in c_oZoomValues)
                {
                    // The NaN entry is shown as "Auto". Every other factor is shown as a
                    // percentage.
                    if (Double.IsNaN(dblZoom))
                    {
                        m_oZoomValues.Add(new KeyValuePair<string, double>("Auto", dblZoom));
                    }
                    else
                    {
                        // The label is the factor times 100, for example 0.25 gives "25%" and 1.5
                        // gives "150%".
                        m_oZoomValues.Add(new KeyValuePair<string, double>(String.Format("{0}%", dblZoom * 100), dblZoom));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Exit Rule / Exit Command
        /// <summary>
        /// Implementation of the exit rule for the view
        /// </summary>
        /// @return View can be closed 
        public override bool Exit()
        {
            // Returning true allows the view to close. It starts false so that Cancel, a failed
            // save or an exception keeps the view open.
            bool bResult = false;

            try
            {
                // Check if input data should be saved
                DialogHelper oDialogHelper = new DialogHelper();
                // Yes saves and closes only if the save succeeds. No closes without saving. Cancel
                // keeps the view open. Yes is the default button.
                MessageBoxResult oResultMessageBox = oDialogHelper.MessageBoxShow(Message.IDS_WARNING_APPLICATION_CLOSE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Yes);
                if (oResultMessageBox != MessageBoxResult.Cancel)
                {
                    if (oResultMessageBox == MessageBoxResult.Yes)
                    {
                        if (Save())
                        {
                            bResult = true;
                        }
                    }
                    else
                    {
                        bResult = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return (bResult);
        }

        /// <summary>
        /// Helper method for save the licence data to the database
        /// </summary>
        /// @return Insert/update licence data was successful 
        private bool Save()
        {
            // The order matters. Validation runs first. Required-field errors then block saving
            // outright. Other validation errors and text overflow only block saving unless the
            // user confirms. Finally the database write decides the result.
            bool bResult = false;

            try
            {
                // Validate input in the universal form  
                foreach (CPageViewModelBase oPageModel in m_oPageViewModel)
                {
                    // Every page is validated before any error flag is read, so HasErrors and
                    // RequiredErrorsCheck reflect the current input.
                    oPageModel.ValidateInput();
                }
                ValidateInput();

                // Check if all mandatory fields are filled
                bool bErrorOccur = HasErrors;
                bool bValidationError = false;
                bool bOverflowTextBox = false;
                bool bOverwrite = false;
                // bErrorOccur already holds this view model's own errors, such as an empty
                // registration number. Required errors on any page are added to it, and the user
                // cannot override them.
                foreach (CPageViewModelBase oValidationPageModel in m_oPageViewModel)
                {
                    if (oValidationPageModel.RequiredErrorsCheck())
                    {
                        bErrorOccur = true;
                        break;
                    }
                }
                DialogHelper oDialogHelper = new DialogHelper();
                if (bErrorOccur)
                {
                    // The answer is ignored. Save returns false either way, so the view stays open
                    // for correction.
                    oDialogHelper.MessageBoxShow(Message.IDS_ERROR_GENERAL_TEXT_INPUT, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.Cancel);
                }
                else
                {
                    // Check if validation error occured
                    foreach (CPageViewModelBase oValidationPageModel in m_oPageViewModel)
                    {
                        // A page's HasErrors also covers non-required checks, such as
                        // DateValidation on date fields.
                        if (oValidationPageModel.HasErrors)
                        {
                            bValidationError = true;
                            break;
                        }
                    }

                    // Show warning in case of validation error occured 
                    if (bValidationError)
                    {
                        // Only Yes overrides the warning. No and Cancel both abort the save.
                        if (oDialogHelper.MessageBoxShow(Message.IDS_WARNING_INPUT_DATE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                        {
                            bOverwrite = true;
                        }
                    }
                    else
                    {
                        // Check if overflow in text box occured
                        foreach (CPageViewModelBase oPageModel in m_oPageViewModel)
                        {
                            // Overflow is only checked when there is no validation error. A user
                            // who accepts the date warning is not asked about overflow as well.
                            if (oPageModel.m_bOverflow)
                            {
                                bOverflowTextBox = true;
                                break;
                            }
                        }

                        // Show continue/cancel-dialog
                        if (bOverflowTextBox)
                        {
                            if (oDialogHelper.MessageBoxShow(Message.IDS_WARNING_INPUT_OVERFLOW_TEXT, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                            {
                                bOverwrite = true;
                            }
                        }
                    }

                    // Save licence data if no problem occured or saving was confirmed
                    if (((bValidationError == false) && (bOverflowTextBox == false)) || (bOverwrite))
                    {
                        // InsertUpdate returns 0 on success and 60000 when a UNIQUE constraint
                        // fails. Any other value shows the database command's own error text.
                        int nResult = m_oLicenceModel.InsertUpdate();
                        if (nResult == 0)
                        {
                            bResult = true;
                        }
                        else if (nResult == 60000)
                        {
                            // Specific error code in case UNIQUE constraint failed
                            oDialogHelper.MessageBoxShow(Message.IDS_INFORMATION_LICENCE_REGISTRATION_DUPLICATE, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                        }
                        else
                        {
                            // General error message
                            oDialogHelper.MessageBoxShow(m_oLicenceModel.DatabaseCommandGet().ErrorMessageWriteGet(), MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception counts as a failed save, so callers keep the view open.
                bResult = false;
            }

            return (bResult);
        }

        /// <summary>
        /// Property for a command for input data save - the UI control "save" command
        /// The whole form will be closed while executing this command   
        /// </summary>
        public IDelegateCommand SaveCommand { get; private set; }

        /// <summary>
        /// Helper method to execute the save command
        /// </summary>
        /// @param[in] oParam        Generic parameter (not used here, can be set to null)
        private void SaveCommandExecute(object oParam)
        {
            try
            {
                // Save input data
                if (Save())
                {
                    // The view closes only after a successful save.
                    ViewCloseRaise();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Property for a command for cancel input - the UI control "close" / "cancel" command
        /// The whole form will be closed while executing this command   
        /// </summary>
        public IDelegateCommand CancelCommand { get; protected set; }

        /// <summary>
        /// Helper method to execute the cancel command
        /// </summary>
        /// @param[in] oParam        Generic parameter (not used here, can be set to null)
        private void CancelCommandExecute(object oParam)
        {
            try
            {
                // Check if input data should be saved
                DialogHelper oDialogHelper = new DialogHelper();
                // Cancel is the default button. Only Yes closes the view, and it does so without
                // saving.
                MessageBoxResult oResultMessageBox = oDialogHelper.MessageBoxShow(Message.IDS_WARNING_GENERAL_CANCEL_DATA, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                if (oResultMessageBox == MessageBoxResult.Yes)
                {
                    ViewCloseRaise();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Property for a command to catch generated keyboard-focus-event
        /// </summary>
        public IDelegateCommand KeyboardFocusCommand { get; protected set; }

        /// <summary>
        /// Helper method to execute the keyboard focus command
        /// </summary>
        /// @param[in] oParam        Generic parameter - here it is KeyboardFocusChangedEventArgs
        private void KeyboardFocusCommandExecute(object oParam)
        {
            try
            {
                // The type must be exactly KeyboardFocusChangedEventArgs. A null oParam throws
                // here, and the catch turns off the formatting controls.
                if (oParam.GetType() == typeof(KeyboardFocusChangedEventArgs))
                {
                    KeyboardFocusChangedEventArgs oKeyboardFocusChangedEventArgs = (KeyboardFocusChangedEventArgs)oParam;

                    // Save reference to control with who generated the focus event
                    try
                    {
                        // Every focused element is stored, not only MultilineEdit, so the
                        // formatting setters act on whatever got focus last. If the source is not
                        // an IInputElement, the cast fails and the previous reference is kept.
                        m_oElementFocusedStore = (IInputElement)oKeyboardFocusChangedEventArgs.OriginalSource;
                    }
                    catch
                    {
                    }

                    // Check if paragraph is focused WPF-object
                    if (oKeyboardFocusChangedEventArgs.OriginalSource.GetType() == typeof(MultilineEdit))
                    {
                        // The type check is exact, so only a plain MultilineEdit, not a derived
                        // type, turns on the formatting panel.
                        MultilineEdit oMultilineEdit = (MultilineEdit)oKeyboardFocusChangedEventArgs.OriginalSource;

                        // Activate formatting property control group
                        m_bFormattingControlsEnabled = true;

                        // Save paragraph formatting property states
                        m_oElementFocusedFontFamily = oMultilineEdit.m_oFontFamily;
                        // The backing fields are written directly instead of through the
                        // properties. This way the setters do not push the values back into the
                        // control or move focus.
                        m_nElementFocusedFontSize = oMultilineEdit.m_nFontSizePt;
                        m_bElementFocusedStateBold = oMultilineEdit.m_bStateBold;
                        m_bElementFocusedStateItalic = oMultilineEdit.m_bStateItalic;
                        m_bElementFocusedStateUnderline = oMultilineEdit.m_bStateUnderline;
                        // The formatting properties were bypassed above, so the change notices are
                        // raised by hand. The strings must match the property names exactly for
                        // the panel to refresh.
                        PropertyChangedRaise("m_oFormattingFontFamily");
                        PropertyChangedRaise("m_nFormattingFontSize");
                        PropertyChangedRaise("m_bFormattingStateBold");
                        PropertyChangedRaise("m_bFormattingStateItalic");
                        PropertyChangedRaise("m_bFormattingStateUnderline");
                    }
                    else
                    {
                        // Deactivate formatting property control group
                        m_bFormattingControlsEnabled = false;
                    }
                }
            }
            catch (Exception)
            {
                // Deactivate formatting property control group
                m_bFormattingControlsEnabled = false;
            }
        }
        #endregion

    }
}
