/*
 * Mirrors the FA20 page-3 view model for page 4, with four text fields, two crossout flags, two
 * instructors and one date. Every property getter and setter goes through the Page4FA20Model
 * passed to the constructor, and setters hand the model field by ref to PropertySet with the
 * property name. The constructor stores the model and then creates seven StringFormattingViewModel
 * wrappers, one per text entry, from the model's matching formatting objects. Exceptions during
 * construction are caught and dropped.
 */
using System;
using System.Windows;

using IxtaVia.Helpers;
using IxtaVia.Models.Licence;

namespace IxtaVia.ViewModels.Licence {
    ////
    /// ViewModel für Licence
    ////
    
    internal class Page4FA20ViewModel : CPageViewModelBase {
        /// <summary>
        /// This is the single backing store for all bound values. It is assigned in the constructor
        /// before the formatting wrappers read from it.
        /// </summary>
        private Page4FA20Model m_oPage4Model;

        /// <summary>
        /// The index counts from 1. LicencePrintViewModel places this view model in array slot 3.
        /// </summary>
        public override Int32 nPageIndex => 4;

        // Felder
        public String m_strField1 {
            get => m_oPage4Model.m_strField1;
            // The value is written into the model field through the ref parameter, and the
            // property name is passed for change reporting.
            set => PropertySet<String>(ref m_oPage4Model.m_strField1, value, nameof(m_strField1));
        }
        public String m_strField2 {
            get => m_oPage4Model.m_strField2;
            set => PropertySet<String>(ref m_oPage4Model.m_strField2, value, nameof(m_strField2));
        }
        public String m_strField3 {
            get => m_oPage4Model.m_strField3;
            set => PropertySet<String>(ref m_oPage4Model.m_strField3, value, nameof(m_strField3));
        }
        public String m_strField4 {
            get => m_oPage4Model.m_strField4;
            set => PropertySet<String>(ref m_oPage4Model.m_strField4, value, nameof(m_strField4));
        }

        // Felder würden nicht ausgefüllt, sollen aber durchgestrichen werden wenn sie leer bleiben
        public Boolean m_bCrossout1 {
            // These are crossout flags for fields left empty. This page has two of them, held on
            // the model.
            get => m_oPage4Model.m_bCrossout1;
            set => PropertySet<Boolean>(ref m_oPage4Model.m_bCrossout1, value, nameof(m_bCrossout1));
        }
        public Boolean m_bCrossout2 {
            get => m_oPage4Model.m_bCrossout2;
            set => PropertySet<Boolean>(ref m_oPage4Model.m_bCrossout2, value, nameof(m_bCrossout2));
        }

        // Instructor1
        public String m_strInstructor1 {
            get => m_oPage4Model.m_strInstructor1;
            set => PropertySet<String>(ref m_oPage4Model.m_strInstructor1, value, nameof(m_strInstructor1));
        }

        // Instructor2
        public String m_strInstructor2 {
            get => m_oPage4Model.m_strInstructor2;
            set => PropertySet<String>(ref m_oPage4Model.m_strInstructor2, value, nameof(m_strInstructor2));
        }

        // Datum1
        [DateValidation]
        public Nullable<DateTime> m_oDate1 {
            // A null value means no date is set. The DateValidation attribute above is attached to
            // this property.
            get => m_oPage4Model.m_oDate1;
            set => PropertySet<Nullable<DateTime>>(ref m_oPage4Model.m_oDate1, value, nameof(m_oDate1));
        }

        // Formatierung des Textes

        public StringFormattingViewModel m_oField1Formatting {
            // The private setter limits assignment to the constructor.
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
        /// The constructor forwards the print flag and licence type to the base class.
        /// </summary>
        public Page4FA20ViewModel(Boolean bPrint, Page4FA20Model oPage4Model, LicenceModel.eLicenceType oLicenceType) : base(bPrint, oLicenceType) {
            try {
                // The model must be assigned before the formatting lines below, because they read
                // from it.
                m_oPage4Model = oPage4Model;
                // Formatting
                m_oField1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField1Formatting);
                // Each wrapper is built from the model's formatting object for the same field
                // number.
                m_oField2Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField3Formatting);
                m_oField4Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField4Formatting);
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oInstructor1Formatting);
                m_oInstructor2Formatting = new StringFormattingViewModel(m_oPage4Model.m_oInstructor2Formatting);
                // If any earlier line throws, the catch below skips the rest, and this property
                // stays null.
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oDate1Formatting);
            } catch (Exception) {
            }
        }
    }
}
