/*
 * Exposes one licence page's data for binding by reading and writing straight through to the
 * fields of the Page3FA20Model it is given. Each setter passes the model field by reference to
 * PropertySet together with the property's own name, so the model holds the values and this class
 * keeps no copy. The page has six text fields, four crossout flags, two instructor entries and one
 * date. The constructor stores the model first and then builds one StringFormattingViewModel for
 * each of the nine text entries from the matching model formatting object. Any exception during
 * construction is swallowed, so a failure part way leaves the remaining formatting properties
 * null.
 */
using System;
using System.Windows;
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;

namespace IxtaVia.ViewModels.Licence {
    ////
    /// ViewModel für Licence
    ////
    internal class Page3FA20ViewModel : CPageViewModelBase {
        /// <summary>
        /// Every property below reads and writes through this reference. It is set once in the
        /// constructor and must be assigned before any getter runs.
        /// </summary>
        private Page3FA20Model m_oPage3Model;

        /// <summary>
        /// The index counts from 1. LicencePrintViewModel stores this view model in array slot 2.
        /// </summary>
        public override Int32 nPageIndex => 3;

        // Felder
        public String m_strField1 {
            get => m_oPage3Model.m_strField1;
            // PropertySet receives the model field by ref, so the new value lands in the model
            // itself. nameof keeps the reported name equal to the bound property name.
            set => PropertySet<String>(ref m_oPage3Model.m_strField1, value, nameof(m_strField1));
        }
        public String m_strField2 {
            get => m_oPage3Model.m_strField2;
            set => PropertySet<String>(ref m_oPage3Model.m_strField2, value, nameof(m_strField2));
        }
        public String m_strField3 {
            get => m_oPage3Model.m_strField3;
            set => PropertySet<String>(ref m_oPage3Model.m_strField3, value, nameof(m_strField3));
        }
        public String m_strField4 {
            get => m_oPage3Model.m_strField4;
            set => PropertySet<String>(ref m_oPage3Model.m_strField4, value, nameof(m_strField4));
        }
        public String m_strField5 {
            get => m_oPage3Model.m_strField5;
            set => PropertySet<String>(ref m_oPage3Model.m_strField5, value, nameof(m_strField5));
        }
        public String m_strField6 {
            get => m_oPage3Model.m_strField6;
            set => PropertySet<String>(ref m_oPage3Model.m_strField6, value, nameof(m_strField6));
        }

        // Felder würden nicht ausgefüllt, sollen aber durchgestrichen werden wenn sie leer bleiben
        public Boolean m_bCrossout1 {
            // The crossout flags live on the model like the text fields. There are four flags for
            // six text fields, so no flag is paired with a field by position here.
            get => m_oPage3Model.m_bCrossout1;
            set => PropertySet<Boolean>(ref m_oPage3Model.m_bCrossout1, value, nameof(m_bCrossout1));
        }
        public Boolean m_bCrossout2 {
            get => m_oPage3Model.m_bCrossout2;
            set => PropertySet<Boolean>(ref m_oPage3Model.m_bCrossout2, value, nameof(m_bCrossout2));
        }
        public Boolean m_bCrossout3 {
            get => m_oPage3Model.m_bCrossout3;
            set => PropertySet<Boolean>(ref m_oPage3Model.m_bCrossout3, value, nameof(m_bCrossout3));
        }
        public Boolean m_bCrossout4 {
            get => m_oPage3Model.m_bCrossout4;
            set => PropertySet<Boolean>(ref m_oPage3Model.m_bCrossout4, value, nameof(m_bCrossout4));
        }

        // Instructor1
        public String m_strInstructor1 {
            get => m_oPage3Model.m_strInstructor1;
            set => PropertySet<String>(ref m_oPage3Model.m_strInstructor1, value, nameof(m_strInstructor1));
        }

        // Instructor2
        public String m_strInstructor2 {
            get => m_oPage3Model.m_strInstructor2;
            set => PropertySet<String>(ref m_oPage3Model.m_strInstructor2, value, nameof(m_strInstructor2));
        }

        // Datum1
        [DateValidation]
        public Nullable<DateTime> m_oDate1 {
            // The date is Nullable, so an unset date stays null in the model instead of becoming
            // DateTime.MinValue. The DateValidation attribute above applies to this property.
            get => m_oPage3Model.m_oDate1;
            set => PropertySet<Nullable<DateTime>>(ref m_oPage3Model.m_oDate1, value, nameof(m_oDate1));
        }

        // Formatierung des Textes

        public StringFormattingViewModel m_oField1Formatting {
            // The private setter means the formatting objects are assigned only in the constructor
            // and are never replaced while bound.
            get;
            private set;
        }
        public StringFormattingViewModel m_oField2Formatting {
            get;
            private set;
        }
        public StringFormattingViewModel m_oField3Formatting {
            get;
            private set;
        }
        public StringFormattingViewModel m_oField4Formatting {
            get;
            private set;
        }
        public StringFormattingViewModel m_oField5Formatting {
            get;
            private set;
        }
        public StringFormattingViewModel m_oField6Formatting {
            get;
            private set;
        }
        // Instructor Formatierung
        public StringFormattingViewModel m_oInstructor1Formatting {
            get;
            private set;
        }
        // Instructor Formatierung
        public StringFormattingViewModel m_oInstructor2Formatting {
            get;
            private set;
        }
        // Datum Formatierung
        public StringFormattingViewModel m_oDate1Formatting {
            get;
            private set;
        }

        /// <summary>
        /// bPrint and the licence type go to the base class unchanged. Only the page model is kept
        /// here.
        /// </summary>
        public Page3FA20ViewModel(Boolean bPrint, Page3FA20Model oPage3Model, LicenceModel.eLicenceType oLicenceType) : base(bPrint, oLicenceType) {
            try {
                // This must come first, because each formatting line below reads its source object
                // from this model.
                m_oPage3Model = oPage3Model;
                // Formatting
                m_oField1Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField1Formatting);
                // Each wrapper takes the model's formatting object for the same field, so field N
                // is always paired with formatting N.
                m_oField2Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField3Formatting);
                m_oField4Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField4Formatting);
                m_oField5Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField5Formatting);
                m_oField6Formatting = new StringFormattingViewModel(m_oPage3Model.m_oField6Formatting);
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage3Model.m_oInstructor1Formatting);
                m_oInstructor2Formatting = new StringFormattingViewModel(m_oPage3Model.m_oInstructor2Formatting);
                // The date gets its own formatting wrapper even though its value is a DateTime and
                // not a string.
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage3Model.m_oDate1Formatting);
            } catch (Exception) {
            }
        }
    }
}
