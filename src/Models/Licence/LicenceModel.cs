/*
 * Holds one licence form of a given type as a personnel section plus eight page models. It moves
 * the form between the database, through type-specific stored procedures, and a single
 * tab-separated text line. The licence type must be known before Initialize runs, because the type
 * picks the models for pages 3 to 5, the select, insert and update procedure names and the
 * background image. That is why the id constructors read the type first, then initialise, then
 * load. Each load, save, export and import handles the personnel model first and then the page
 * slots in index order, so every section's read and write order must match on both sides.
 */
using IxtaVia.Database;
using IxtaVia.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    internal class LicenceModel
    {
        // Public variables
        public PersonnelModel m_oPersonnelModel;
        /// <summary>
        /// Eight slots indexed by ePageType; Initialize fills them, and the loops below call into
        /// each slot in that index order.
        /// </summary>
        public CPageModelBase[] m_oPageModel;

        /// <summary>
        /// Second element of the text format, trimmed before it is sent to the database; the id
        /// constructors set it to "Error" when the licence type cannot be read.
        /// </summary>
        public string m_strIdentifier;
        /// <summary>
        /// Loaded by Initialize only while m_bPrint is false; stays null if loading fails.
        /// </summary>
        public byte[] m_oBackground;
        public bool m_bPrint;

        // Private variables
        private bool m_bNew;
        /// <summary>
        /// Key sent by Update; -1 until Select succeeds.
        /// </summary>
        private int m_nLicence_id;
        /// <summary>
        /// Decides which page models and procedures Initialize sets up; its numeric value is sent
        /// as nType on insert and is the key for the type code in the text format.
        /// </summary>
        public eLicenceType m_oLicenceType;

        /// <summary>
        /// Shared by every database call of this model and handed out by DatabaseCommandGet.
        /// </summary>
        private IDatabaseCommand m_oDatabaseCommand;
        /// <summary>
        /// These names stay empty until Initialize picks them from the licence type.
        /// </summary>
        private string m_strProcedureSelect;
        private string m_strProcedureUpdate;
        private string m_strProcedureInsert;

        /// <summary>
        /// Each value equals the number in its name, and that number is what is stored and matched:
        /// the Type column read by SelectLicenceType, the nType insert parameter and the key of the
        /// LicenceTypeCode items.
        /// </summary>
        public enum eLicenceType
        {
            FA12 = 12,
            FA13 = 13,
            FA14 = 14,
            FA15 = 15,
            FA16 = 16,
            FA18 = 18,
            FA20 = 20,
            FA22 = 22
        }

        /// <summary>
        /// The slot of each page in m_oPageModel.
        /// </summary>
        public enum ePageType
        {
            PAGE_1 = 0,
            PAGE_2 = 1,
            PAGE_3 = 2,
            PAGE_4 = 3,
            PAGE_5 = 4,
            PAGE_6 = 5,
            PAGE_7 = 6,
            PAGE_8 = 7
        }

        /// <summary>
        /// Sets defaults only, with no page models and empty procedure names, so each of the other
        /// constructors chains here and then calls Initialize.
        /// </summary>
        public LicenceModel(IDatabaseCommand oDatabaseCommand)
        {
            m_oDatabaseCommand = oDatabaseCommand;

            m_oPageModel = new CPageModelBase[8];
            m_oPersonnelModel = null;

            m_strIdentifier = "";
            m_oBackground = null;
            m_bPrint = false;
            m_bNew = true;
            m_nLicence_id = -1;
            m_oLicenceType = eLicenceType.FA12;

            m_strProcedureSelect = "";
            m_strProcedureUpdate = "";
            m_strProcedureInsert = "";
        }
        /// <summary>
        /// Starts a blank licence of the given type; it counts as new, so InsertUpdate inserts it.
        /// </summary>
        public LicenceModel(IDatabaseCommand oDatabaseCommand, eLicenceType oLicenceType) : this(oDatabaseCommand)
        {
            m_bNew = true;
            m_oLicenceType = oLicenceType;
            Initialize();
        }
        /// <summary>
        /// Builds empty pages of the given type but marks the model as not new, so InsertUpdate
        /// takes the Update path; with bPrint true no background image is loaded.
        /// </summary>
        public LicenceModel(IDatabaseCommand oDatabaseCommand, eLicenceType oLicenceType, bool bPrint) : this(oDatabaseCommand)
        {
            m_bNew = false;
            m_bPrint = bPrint;
            m_oLicenceType = oLicenceType;
            Initialize();
        }
        /// <summary>
        /// Creates a new licence pre-filled from an existing one: the stored type is read first so
        /// Initialize builds matching pages, then Copy loads the record and blanks its personal
        /// fields. m_bNew stays true, so saving inserts a separate record; any exception is
        /// swallowed and the model stays as far as it got.
        /// </summary>
        public LicenceModel(IDatabaseCommand oDatabaseCommand, int nLicence_id) : this(oDatabaseCommand)
        {
            m_bNew = true;

            try
            {
                /*
                 * LicenceModel initialisieren, um den LicenceTyp zu bekommen
                 */
                bool bInit = SelectLicenceType(nLicence_id);

                // Runs even when reading the type failed, in which case the pages are built for
                // the default FA12 type.
                Initialize();

                if (bInit)
                {
                    Copy(nLicence_id);
                }
                else
                {
                    m_strIdentifier = "Error";
                }
            }
            catch(Exception)
            {

            }
        }
        /// <summary>
        /// Opens an existing licence for editing or printing: type first, then pages, then Select
        /// fills them and records the id, so InsertUpdate updates that record.
        /// </summary>
        public LicenceModel(IDatabaseCommand oDatabaseCommand, int nLicence_id, bool bPrint) : this(oDatabaseCommand)
        {
            m_bNew = false;
            m_bPrint = bPrint;

            try
            {
                /*
                 * LicenceModel initialisieren, um den LicenceTyp zu bekommen
                 */
                bool bInit = SelectLicenceType(nLicence_id);

                Initialize();

                if (bInit)
                {
                    // Unlike the copying constructor, this loads the record unchanged.
                    Select(nLicence_id);
                }
                else
                {
                    m_strIdentifier = "Error";
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Creates fresh models for every slot and for the personnel section, discarding earlier
        /// content, so it must run after m_oLicenceType is set and before any data is read into the
        /// pages; LicenceImportFromTXT relies on this to rebuild pages for the imported type.
        /// </summary>
        private void Initialize()
        {
            try
            {
                m_oPageModel[(int)ePageType.PAGE_1] = new Page1Model();
                m_oPageModel[(int)ePageType.PAGE_2] = new Page2Model();

                m_oPersonnelModel = new PersonnelModel();

                m_oPageModel[(int)ePageType.PAGE_6] = new Page6Model();
                m_oPageModel[(int)ePageType.PAGE_7] = new Page7Model();
                m_oPageModel[(int)ePageType.PAGE_8] = new Page8Model();

                // Only pages 3 to 5 and the procedures differ by type: FA20 has its own models and
                // procedures, and every other listed type shares the generic ones. A type value
                // outside the enum matches no case, leaving those slots unset and the procedure
                // names empty.
                switch (m_oLicenceType)
                {
                    case eLicenceType.FA12:
                    case eLicenceType.FA13:
                    case eLicenceType.FA14:
                    case eLicenceType.FA15:
                    case eLicenceType.FA16:
                    case eLicenceType.FA18:
                    case eLicenceType.FA22:
                        m_oPageModel[(int)ePageType.PAGE_3] = new Page3Model();
                        m_oPageModel[(int)ePageType.PAGE_4] = new Page4Model();
                        m_oPageModel[(int)ePageType.PAGE_5] = new Page5Model();

                        m_strProcedureSelect = "sp_LicenceSelect";
                        m_strProcedureUpdate = "sp_LicenceUpdate";
                        m_strProcedureInsert = "sp_LicenceInsert";
                        break;
                    case eLicenceType.FA20:
                        m_oPageModel[(int)ePageType.PAGE_3] = new Page3FA20Model();
                        m_oPageModel[(int)ePageType.PAGE_4] = new Page4FA20Model();
                        m_oPageModel[(int)ePageType.PAGE_5] = new Page5FA20Model();

                        m_strProcedureSelect = "sp_LicenceFA20Select";
                        m_strProcedureUpdate = "sp_LicenceFA20Update";
                        m_strProcedureInsert = "sp_LicenceFA20Insert";
                        break;
                }

                /* 
                 * Hintergrundbilder für die Druckvorlagen laden
                 */
                if (!m_bPrint)
                {
                    // Each type loads an image named after itself.
                    switch (m_oLicenceType)
                    {
                        case eLicenceType.FA12:
                            ImagesLoad("FA12");
                            break;
                        case eLicenceType.FA13:
                            ImagesLoad("FA13");
                            break;
                        case eLicenceType.FA14:
                            ImagesLoad("FA14");
                            break;
                        case eLicenceType.FA15:
                            ImagesLoad("FA15");
                            break;
                        case eLicenceType.FA16:
                            ImagesLoad("FA16");
                            break;
                        case eLicenceType.FA18:
                            ImagesLoad("FA18");
                            break;
                        case eLicenceType.FA20:
                            ImagesLoad("FA20");
                            break;
                        case eLicenceType.FA22:
                            ImagesLoad("FA22");
                            break;
                    }
                }
            }
            catch(Exception)
            {

            }
        }
        private void ImagesLoad(string strLicenceType)
        {
            try
            {
                // For "FA20" this yields "Images/FA20.jpg"; a load failure is swallowed and
                // m_oBackground keeps its previous value.
                var strFileName = string.Format("{0}/{1}{2}", "Images", strLicenceType, ".jpg");
                m_oBackground = ImageHelper.ImageAssemblyPathLoad(strFileName);
            }
            catch
            {

            }
        }

        public IDatabaseCommand DatabaseCommandGet()
        {
            return m_oDatabaseCommand;
        }

        /// <summary>
        /// Builds one tab-separated line in this order: type code, identifier, the data elements of
        /// the personnel section and of each slot, then all formatting elements in the same section
        /// order. Plain concatenation works because a section's export, like Page4Model's, puts a
        /// tab before each element. An exception yields null and false.
        /// </summary>
        public bool LicenceExportToTXT(out string strLicenceString)
        {
            bool bRetVal = true;

            try
            {
                /*
                 * Lizenztyp zu m_oLicenceType holen
                 */
                var oHelper = new ControlValuesHelper();
                // Finds the display code for the type by its numeric value; the import reverses
                // this by matching the code text.
                var oTypeCode = oHelper.NodeItemsIntValueGet("LicenceTypeCode", false).Find(oItem => oItem.Key == (int)m_oLicenceType);
                strLicenceString = oTypeCode.Value;

                string strLicenceFormatting = "";

                // A code X and identifier ID1 give X, tab, ID1.
                strLicenceString = string.Join('\t'.ToString(), strLicenceString, m_strIdentifier);

                /*
                 * Personenteil seite 1
                 */
                string strData = "";
                string strFormatting = "";

                bRetVal = bRetVal && m_oPersonnelModel.FileExport(out strData, out strFormatting);

                strLicenceString += strData;
                strLicenceFormatting += strFormatting;

                /*
                 * Datenteil aller bearbeiteten Seiten
                 */
                foreach (var oPageModel in m_oPageModel)
                {
                    // The reset matters: once one section fails, the && skips later FileExport
                    // calls, so these empty strings are what gets appended and false is returned
                    // with the partial line.
                    strData = "";
                    strFormatting = "";

                    bRetVal = bRetVal && oPageModel.FileExport(out strData, out strFormatting);
                    strLicenceString += strData;
                    strLicenceFormatting += strFormatting;
                }

                /*
                 * Formatierungsteil aller bearbeitete Seiten
                 */
                strLicenceString += strLicenceFormatting;
            }
            catch(Exception)
            {
                strLicenceString = null;
                bRetVal = false;
            }

            return bRetVal;
        }
        /// <summary>
        /// Reads a line written by LicenceExportToTXT back into this model, replacing the type and
        /// all page content while leaving m_bNew unchanged. Every section consumes elements from
        /// one shared enumerator, so the read order must mirror the export exactly.
        /// </summary>
        public bool LicenceImportFromTXT(string strLicenceString)
        {
            bool bRetVal = true;

            try
            {
                var cLineSeparator = new char[] { '\t' };
                var strLineElements = strLicenceString.Split(cLineSeparator);

                /*
                 * Lizenztyp zu m_oLicenceType holen
                 */
                var oHelper = new ControlValuesHelper();
                // Element 0 holds the type code text, matched against the item values to recover
                // the numeric type.
                var oTypeCode = oHelper.NodeItemsIntValueGet("LicenceTypeCode", false).Find(oItem => oItem.Value == strLineElements[0].Trim());
                m_oLicenceType = (LicenceModel.eLicenceType)oTypeCode.Key;
                
                // Rebuilds the page models for the imported type before any element is read into
                // them.
                Initialize();

                var oLineElementEnumerator = strLineElements.GetEnumerator();
                // The first MoveNext lands on element 0, the type code, and the second on element
                // 1, the identifier.
                oLineElementEnumerator.MoveNext();

                oLineElementEnumerator.MoveNext();

                m_strIdentifier = (string)oLineElementEnumerator.Current;
                // Leaves the enumerator on element 2, the first personnel data element; section
                // imports such as Page4Model's read Current and then advance, ending on the first
                // element of the next section.
                oLineElementEnumerator.MoveNext();

                bRetVal = bRetVal && m_oPersonnelModel.FileImport(oLineElementEnumerator);

                foreach (var oPageModel in m_oPageModel)
                {
                    bRetVal = bRetVal && oPageModel.FileImport(oLineElementEnumerator);
                }

                /*
                 * Formatierung importieren
                 */
                bRetVal = bRetVal && m_oPersonnelModel.FileImportFormatting(oLineElementEnumerator);
                // Formatting elements follow all data elements, in the same personnel-then-slots
                // order as the export.
                foreach (var oPageModel in m_oPageModel)
                {
                    bRetVal = bRetVal && oPageModel.FileImportFormatting(oLineElementEnumerator);
                }

            }
            catch (Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /******************************************************
        * Datenbankfunktionen
        *******************************************************/
        private bool SelectLicenceType(int nLicence_id)
        {
            bool bRetVal = false;

            var oParameterList = new List<SqlParameter>();

            var oParameter = new SqlParameter();
            oParameter.ParameterName = "nLicence_id";
            oParameter.Direction = ParameterDirection.Input;
            oParameter.Value = nLicence_id;
            oParameterList.Add(oParameter);

            var oResult = new DataSet();

            bRetVal = m_oDatabaseCommand.SelectProcedureExecute("sp_LicenceTypeSelect", oParameterList, ref oResult);

            if (bRetVal)
            {
                try
                {
                    m_oLicenceType = (eLicenceType)oResult.Tables[0].Rows[0].Field<int>("Type");
                }
                catch
                {
                    bRetVal = false;
                }
            }

            return bRetVal;
        }
        /// <summary>
        /// Loads the whole licence through the type-specific select procedure; every section reads
        /// from the first row of the same result set. m_nLicence_id is set before reading, so it
        /// holds the id even when a section fails.
        /// </summary>
        private bool Select(int nLicence_id)
        {
            bool bRetVal = false;

            var oParameterList = new List<SqlParameter>();

            var oParameter = new SqlParameter();
            oParameter.ParameterName = "nLicence_id";
            oParameter.Direction = ParameterDirection.Input;
            oParameter.Value = nLicence_id;
            oParameterList.Add(oParameter);

            var oResult = new DataSet();

            bRetVal = m_oDatabaseCommand.SelectProcedureExecute(m_strProcedureSelect, oParameterList, ref oResult);

            if (bRetVal)
            {
                try
                {
                    m_nLicence_id = nLicence_id;

                    m_strIdentifier = oResult.Tables[0].Rows[0].Field<string>("Identifier");

                    bRetVal = bRetVal && m_oPersonnelModel.DataRead(oResult);

                    foreach (var oPageModel in m_oPageModel)
                    {
                        // After the first failing section the && skips the rest, which keep their
                        // freshly initialised values.
                        bRetVal = bRetVal && oPageModel.DataRead(oResult);
                    }
                }
                catch (Exception)
                {
                    bRetVal = false;
                }
            }

            return bRetVal;
        }
        /// <summary>
        /// Returns 0 on success, otherwise the error code from Update or Insert.
        /// </summary>
        public int InsertUpdate()
        {
            if (m_bNew)
            {
                return Insert();
            }
            else
            {
                return Update();
            }
        }
        /// <summary>
        /// Sends the id, the identifier and every section's parameters to the update procedure. The
        /// unnamed ReturnValue parameter is added last and kept in oParameter so its value can be
        /// read after the call.
        /// </summary>
        private int Update()
        {
            int nRetVal = -100;

            var oParameterList = new List<SqlParameter>();

            var oParameter = new SqlParameter();
            oParameter.ParameterName = "nLicence_id";
            oParameter.Direction = ParameterDirection.Input;
            oParameter.Value = m_nLicence_id;
            oParameterList.Add(oParameter);

            ParameterAdd(oParameterList);

            oParameter = new SqlParameter();
            oParameter.Direction = ParameterDirection.ReturnValue;
            oParameterList.Add(oParameter);

            bool bRetVal = m_oDatabaseCommand.UpdateProcedureExecute(m_strProcedureUpdate, oParameterList);

            // Success maps to 0 whatever the procedure returned; on failure the return value is
            // used if it unboxes to an int, otherwise the result stays -100.
            if (bRetVal == true)
            {
                nRetVal = 0;
            }
            else
            {
                if (oParameter.Value != null)
                {
                    try
                    {
                        nRetVal = (int)oParameter.Value;
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return nRetVal;
        }
        /// <summary>
        /// Inserts with the numeric type as nType instead of an id, followed by the same identifier
        /// and section parameters as Update; on failure it returns the error number reported by the
        /// database command.
        /// </summary>
        private int Insert()
        {
            int nRetVal = -100;

            var oParameterList = new List<SqlParameter>();

            var oParameter = new SqlParameter();
            oParameter.ParameterName = "nType";
            oParameter.Direction= ParameterDirection.Input;
            oParameter.Value = m_oLicenceType;
            oParameterList.Add(oParameter);

            ParameterAdd(oParameterList);

            bool bRetVal = m_oDatabaseCommand.InsertProcedureExecute(m_strProcedureInsert, oParameterList);

            if (bRetVal == true)
            {
                nRetVal = 0;
            }
            else
            {
                nRetVal = m_oDatabaseCommand.ErrorNumberGet();
            }

            return nRetVal;
        }
        /// <summary>
        /// Loads an existing licence, then clears the personal entries (page 1 and 2 fields, names,
        /// birth data, picture) so the rest serves as a template. The casts rely on Initialize
        /// putting Page1Model and Page2Model into the first two slots, which it does for every
        /// type.
        /// </summary>
        private bool Copy(int nLicence_id)
        {
            bool bRetVal = false;

            try
            {
                bRetVal = Select(nLicence_id);

                if (bRetVal)
                {
                    var oPage1Model = (Page1Model)m_oPageModel[(int)ePageType.PAGE_1];
                    oPage1Model.m_strField1 = "";

                    m_oPersonnelModel.m_strNameFirst = "";
                    m_oPersonnelModel.m_strName = "";
                    m_oPersonnelModel.m_oDayOfBirth = null;
                    m_oPersonnelModel.m_strBirthplace = "";
                    m_oPersonnelModel.m_oPicture = null;

                    var oPage2Model = (Page2Model)m_oPageModel[(int)ePageType.PAGE_2];
                    oPage2Model.m_strField1 = "";
                    oPage2Model.m_bCrossout1 = false;
                    oPage2Model.m_bCrossout2 = false;
                    oPage2Model.m_bCrossout3 = false;
                }
            }
            catch (Exception)
            {

            }

            return bRetVal;
        }
        /// <summary>
        /// Appends the trimmed identifier, then the personnel parameters, then each slot's
        /// parameters in order; a failing section stops the remaining ones through the &amp;&amp;
        /// short-circuit.
        /// </summary>
        private bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            bool bRetVal = true;

            try
            {
                var oParameter = new SqlParameter();
                oParameter.ParameterName = "strIdentifier";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strIdentifier.Trim();
                oParameterList.Add(oParameter);

                bRetVal = bRetVal && m_oPersonnelModel.ParameterAdd(oParameterList);

                foreach (var oPageModel in m_oPageModel)
                {
                    bRetVal = bRetVal && oPageModel.ParameterAdd(oParameterList);
                }
            }
            catch (Exception)
            {

            }

            return bRetVal;
        }
    }
}
