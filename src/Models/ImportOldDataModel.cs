/*
 * Imports licence records from a tab-separated text file into the database inside one transaction.
 * Import reads the file line by line, rejoins quoted cells that Split broke apart at tabs, and
 * passes the cells to ParseLine. ParseLine picks a column layout by licence type and fills one
 * shared LicenceModel, which InsertUpdate then writes. The same LicenceModel and transaction
 * command serve every line, so each parser overwrites the fields it knows and leaves all others as
 * the previous line set them. Dates are read with the de-DE culture, and RemoveAt shrinks the cell
 * array while quoted cells are rejoined.
 */
using System;
using System.IO;
using IxtaVia.Database;
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;

namespace IxtaVia.Models
{
    /// <summary>
    /// Has no fields; each Import call creates its own command, model and reader, so nothing
    /// carries over from one Import call to the next.
    /// </summary>
    internal class ImportOldDataModel
    {
        public ImportOldDataModel()
        {
        }

        /// <summary>
        /// Both counters are reset here and only cover lines from nStartImportLine on.
        /// nLinesTotalCount counts non-blank lines. nLinesImportedCount counts lines that parsed
        /// and whose InsertUpdate returned 0. Any exception ends the import silently and rolls it
        /// back, so no line counts as imported.
        /// </summary>
        public bool Import(string strFileName, LicenceModel.eLicenceType oLicenceType, ref int nLinesTotalCount, ref int nLinesImportedCount)
        {
            // Stays false when no command was created or the file could not be opened. Once set to
            // true, the catch does not reset it, so a failure partway through the file still
            // returns true and shows only as nLinesImportedCount being 0.
            bool bResult = false;
            int nLineCounterInFile = 0;
            int nStartImportLine = 5;
            nLinesTotalCount = 0;
            nLinesImportedCount = 0;
            // Taken from the application-wide connection; the transaction it holds is ended with
            // true after the loop or with false in the catch.
            DatabaseTransaction cmd = ((App)System.Windows.Application.Current).m_oDatabaseConnection.CommandCreate();
            // One model serves the whole file: each line's values are written into it and saved
            // through InsertUpdate, so it carries state from one line to the next.
            LicenceModel oLicenceModel = new LicenceModel(cmd, oLicenceType);
            // Declared outside the try so that the finally block can reach it and dispose it.
            StreamReader oStreamReaderFile = null;
            try
            {
                // The detected encoding is only a starting point: with
                // detectEncodingFromByteOrderMarks set to true, StreamReader lets a byte order
                // mark at the start of the file override it.
                System.Text.Encoding oEncoding = FileTXT.EncodingGet(strFileName);
                oStreamReaderFile = new StreamReader(strFileName, oEncoding, true);
                string strLine = "";
                string[] strLineElements;
                // Cells are split on tab only; quoted cells are rebuilt by the loop below, not by
                // Split.
                char[] oSplitter = { '\t' };

                // Without a command, no line is read.
                if (cmd != null)
                {
                    bResult = true;
                    while (!oStreamReaderFile.EndOfStream)
                    {
                        strLine = oStreamReaderFile.ReadLine();
                        nLineCounterInFile++;
                        // Blank or whitespace-only lines are skipped but still advance
                        // nLineCounterInFile, so the header skip counts physical lines, not data
                        // lines.
                        if (strLine.Trim() != "" && nLineCounterInFile >= nStartImportLine)
                        {
                            // Counted before parsing, so lines that later fail ParseLine or
                            // InsertUpdate still raise the total.
                            nLinesTotalCount++;
                            strLine.Replace('\'', ' ');
                            strLineElements = strLine.Split(oSplitter);
                            // This rejoins a quoted cell that contained tabs. Its opening and
                            // closing quotes are dropped. Each later element up to the one that
                            // ends in a quote, empty ones included, is appended with a tab to the
                            // element before it. That element is then removed, and i steps back so
                            // the shifted next element is still checked.
                            // Example: ["x", "\"a", "", "b\"", "y"] becomes ["x", "a\t\tb", "y"].
                            bool bQuoted = false;
                            // bQuoted carries across iterations: it is true while a cell opened by
                            // an earlier element has not yet reached its closing quote.
                            for (int i = 0; i < strLineElements.Length; i++)
                            {
                                if (bQuoted)
                                {
                                    // A quoted cell closes on the first later element that ends in
                                    // a quote; if none does, everything to the end of the line is
                                    // joined into the opened cell with its tabs.
                                    bQuoted = !strLineElements[i].EndsWith("\"");
                                    // Only the closing quote is stripped; any quotes inside the
                                    // element stay as text.
                                    if (!bQuoted) { strLineElements[i] = strLineElements[i].Remove(strLineElements[i].Length - 1); }
                                    // Each joined element is removed, so i - 1 always points at
                                    // the cell that opened the quote, however many elements have
                                    // already been joined into it.
                                    strLineElements[i - 1] += oSplitter[0] + strLineElements[i];
                                    RemoveAt(ref strLineElements, i);
                                    i--;
                                }
                                else if (strLineElements[i] != "")
                                {
                                    // Only a quote as the first character opens a quoted cell, and
                                    // a quote elsewhere in an unquoted element stays as text;
                                    // empty elements are excluded above, so index 0 always exists
                                    // here.
                                    if (strLineElements[i][0] == '\"')
                                    {
                                        // Example: the element "a becomes a here; it does not end
                                        // in a quote, so bQuoted turns true and the following
                                        // elements are joined to it.
                                        strLineElements[i] = strLineElements[i].Remove(0, 1);
                                        // A cell quoted without a tab ends in its own element.
                                        bQuoted = !strLineElements[i].EndsWith("\"");
                                        if (!bQuoted) { strLineElements[i] = strLineElements[i].Remove(strLineElements[i].Length - 1); }
                                    }
                                    strLine.Replace('\"', ' ');
                                }
                            }

                            // A line is saved only when its parser returns true. If InsertUpdate
                            // returns a nonzero value, the line goes uncounted but the import goes
                            // on; if it throws, the catch below ends the import.
                            if (this.ParseLine(strLineElements, ref oLicenceModel, oLicenceType) == true)
                                if (oLicenceModel.InsertUpdate() == 0) { nLinesImportedCount++; }
                        }
                    }
                }
                // Reached only after the whole file has been read; this is the only path that
                // passes true, and the catch passes false instead.
                cmd.TransactionEnd(true);
            }
            catch (Exception)
            {
                // The shared connection must leave the transaction, or every later command fails.
                cmd?.TransactionEnd(false);
                nLinesImportedCount = 0;
            }
            finally
            {
                // Runs on both the success and the failure path, so the file handle is released
                // either way; the null check covers a file that could not be opened.
                oStreamReaderFile?.Dispose();
            }
            return bResult;
        }

        /// <summary>
        /// Dispatches on licence type: seven types share the standard column layout and FA20 has
        /// its own. Any other type returns false, so its lines count in the total but are never
        /// saved.
        /// </summary>
        protected bool ParseLine(string[] strLineElements, ref LicenceModel oLicenceModel, LicenceModel.eLicenceType oLicenceType)
        {
            bool bResult = false;
            switch (oLicenceType)
            {
                case LicenceModel.eLicenceType.FA12:
                case LicenceModel.eLicenceType.FA13:
                case LicenceModel.eLicenceType.FA14:
                case LicenceModel.eLicenceType.FA15:
                case LicenceModel.eLicenceType.FA16:
                case LicenceModel.eLicenceType.FA18:
                case LicenceModel.eLicenceType.FA22:
                    bResult = this.ParseLineStandard(strLineElements, ref oLicenceModel);
                    break;
                case LicenceModel.eLicenceType.FA20:
                    bResult = this.ParseLineFA20(strLineElements, ref oLicenceModel);
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Maps one row onto the model by fixed column positions. The highest column read is 58, so
        /// a row with fewer than 59 cells returns false before any field is touched. Any exception
        /// thrown inside, for example an InvalidCastException when a page slot holds a different
        /// model type, returns false, but fields assigned before it keep their new values.
        /// </summary>
        protected bool ParseLineStandard(string[] strLineElements, ref LicenceModel oLicenceModel)
        {
            if (strLineElements.Length < 59) { return false; }

            // Columns 0, 2, 4 and 55 are not read, and 12, 18, 26, 33, 39 and 46 fall between the
            // groups of different pages; column 3 goes to page 1 directly, without a named
            // constant.
            const int I_COLUMN_REGISTRATION_ID = 1;
            const int I_COLUMN_FIRST_NAME = 5;
            const int I_COLUMN_NAME = 6;
            const int I_COLUMN_DAY_OF_BIRTH = 7;
            const int I_COLUMN_BIRTHPLACE = 8;
            const int I_COLUMN_PICTURE_PATH = 9;

            const int I_COLUMN_VENUE = 10;
            const int I_COLUMN_DATE_EXERCISE_VENUE = 11;
            // The three crossout columns, 56, 57 and 58, sit at the end of the row after all page
            // columns.
            const int I_COLUMN_CROSSOUT = 56;

            const int I_COLUMN_COMPETITION = 14;
            const int I_COLUMN_VENUE_1 = 13;
            const int I_COLUMN_INSTRUCTOR_1 = 15;
            const int I_COLUMN_INSTRUCTOR_2 = 16;
            const int I_COLUMN_DATE_EXERCISE_1 = 17;

            const int I_COLUMN_VENUE_2 = 19;
            const int I_COLUMN_TYPE_1 = 20;
            const int I_COLUMN_TYPE_2 = 21;
            const int I_COLUMN_TYPE_3 = 22;
            const int I_COLUMN_INSTRUCTOR_1_2 = 23;
            const int I_COLUMN_INSTRUCTOR_2_2 = 24;
            const int I_COLUMN_DATE_EXERCISE_2 = 25;
            const int I_COLUMN_CROSSOUT_2 = 57;

            const int I_COLUMN_VENUE_3 = 27;
            const int I_COLUMN_INSTRUCTOR_1_3 = 28;
            const int I_COLUMN_DATE_EXERCISE_3 = 29;
            const int I_COLUMN_COMPETITION_3 = 30;
            const int I_COLUMN_INSTRUCTOR_2_3 = 31;
            const int I_COLUMN_DATE_COMPETITION_3 = 32;

            const int I_COLUMN_VENUE_4 = 34;
            const int I_COLUMN_TYPE_1_4 = 35;
            const int I_COLUMN_TYPE_2_4 = 36;
            const int I_COLUMN_TYPE_3_4 = 37;
            const int I_COLUMN_DATE_EXERCISE_4 = 38;
            const int I_COLUMN_CROSSOUT_4 = 58;

            const int I_COLUMN_VENUE_5 = 40;
            const int I_COLUMN_COMPETITION_5 = 41;
            const int I_COLUMN_DATE_COMPETITION_5 = 42;
            const int I_COLUMN_VENUE_5_2 = 43;
            const int I_COLUMN_COMPETITION_5_2 = 44;
            const int I_COLUMN_DATE_COMPETITION_5_2 = 45;

            const int I_COLUMN_DATE_EXERCISE_6 = 47;
            const int I_COLUMN_INSTRUCTOR_1_6 = 48;
            const int I_COLUMN_DATE_COMPETITION_6 = 49;
            const int I_COLUMN_INSTRUCTOR_2_6 = 50;
            const int I_COLUMN_DATE_COMPETITION_6_2 = 51;
            const int I_COLUMN_INSTRUCTOR_1_6_2 = 52;
            const int I_COLUMN_DATE_COMPETITION_6_3 = 53;
            const int I_COLUMN_INSTRUCTOR_2_6_2 = 54;

            bool bResult = false;
            try
            {
                // Identifier and personal data come from column 1 and columns 5 to 8; dates pass
                // through DateTimeConvert, so a blank cell stores null and an unparseable one
                // stores 1 January 1900.
                oLicenceModel.m_strIdentifier = strLineElements[I_COLUMN_REGISTRATION_ID];
                oLicenceModel.m_oPersonnelModel.m_strNameFirst = strLineElements[I_COLUMN_FIRST_NAME];
                oLicenceModel.m_oPersonnelModel.m_strName = strLineElements[I_COLUMN_NAME];
                oLicenceModel.m_oPersonnelModel.m_oDayOfBirth = DateTimeConvert(strLineElements[I_COLUMN_DAY_OF_BIRTH]);
                oLicenceModel.m_oPersonnelModel.m_strBirthplace = strLineElements[I_COLUMN_BIRTHPLACE];
                // The image is loaded from the path in column 9, and the same path text is kept in
                // m_strPicturePath.
                oLicenceModel.m_oPersonnelModel.m_oPicture = ImageHelper.ImagePathLoad(strLineElements[I_COLUMN_PICTURE_PATH]);
                oLicenceModel.m_oPersonnelModel.m_strPicturePath = strLineElements[I_COLUMN_PICTURE_PATH];
                // Page models are addressed by position: nIndex runs from 0 to 7, and each cast
                // must match the model type that LicenceModel holds at that slot for this licence
                // type.
                int nIndex = 0;
                ((Page1Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[3];
                nIndex++;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE];
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_VENUE]);
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = false;
                // The flags are cleared first so that a value from the previous line cannot
                // survive. Only characters 1 to 3 are read and character 0 is ignored; a shorter
                // string leaves all three false. Example: x101 sets flags 1 and 3 and leaves flag
                // 2 false.
                string strCrossout = strLineElements[I_COLUMN_CROSSOUT];
                if (strCrossout.Length >= 4)
                {
                    if (strCrossout[1] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                    if (strCrossout[3] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = true; }
                }
                nIndex++;
                ((Page3Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_1];
                ((Page3Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION];
                ((Page3Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1];
                ((Page3Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2];
                ((Page3Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_1]);
                nIndex++;
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_2];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_TYPE_1];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_TYPE_2];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_TYPE_3];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_2];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2_2];
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_2]);
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = false;
                // Same layout as the first crossout string: characters 1 to 3 map to the three
                // flags of page 4.
                strCrossout = strLineElements[I_COLUMN_CROSSOUT_2];
                if (strCrossout.Length >= 4)
                {
                    if (strCrossout[1] == '1') { ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                    if (strCrossout[3] == '1') { ((Page4Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = true; }
                }
                nIndex++;
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_3];
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_3];
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_3]);
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION_3];
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2_3];
                ((Page5Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate2 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_3]);
                nIndex++;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_TYPE_1_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_TYPE_2_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_TYPE_3_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_4]);
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = false;
                // Characters 1 to 3 of column 58 map to the three flags of page 6, with the same
                // length rule.
                strCrossout = strLineElements[I_COLUMN_CROSSOUT_4];
                if (strCrossout.Length >= 4)
                {
                    if (strCrossout[1] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                    if (strCrossout[3] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = true; }
                }
                nIndex++;
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_5];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION_5];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_5]);
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_VENUE_5_2];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_COMPETITION_5_2];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate2 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_5_2]);
                // Page 8 takes four date-and-instructor pairs from columns 47 to 54 and has no
                // crossout flags.
                nIndex++;
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_6]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_6];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate2 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2_6];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate3 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6_2]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor3 = strLineElements[I_COLUMN_INSTRUCTOR_1_6_2];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate4 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6_3]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor4 = strLineElements[I_COLUMN_INSTRUCTOR_2_6_2];
                // Reached only if every assignment above ran without throwing.
                bResult = true;
            }
            catch (Exception) { bResult = false; }
            return bResult;
        }
        /// <summary>
        /// Works like ParseLineStandard with a shifted layout: pages 3 to 5 use FA20-specific
        /// models and columns, page 2 and page 6 get three crossout flags each, and page 4 gets
        /// only two. The highest column read is 61, so at least 62 cells are required.
        /// </summary>
        protected bool ParseLineFA20(string[] strLineElements, ref LicenceModel oLicenceModel)
        {
            if (strLineElements.Length < 62) { return false; }

            const int I_COLUMN_REGISTRATION_ID = 1;
            const int I_COLUMN_FIRST_NAME = 5;
            const int I_COLUMN_NAME = 6;
            const int I_COLUMN_DAY_OF_BIRTH = 7;
            const int I_COLUMN_BIRTHPLACE = 8;

            const int I_COLUMN_VENUE = 10;
            const int I_COLUMN_DATE_EXERCISE_VENUE = 11;
            // The crossout columns, 59, 60 and 61, again follow all page columns.
            const int I_COLUMN_CROSSOUT = 59;

            const int I_COLUMN_COMPETITION = 13;
            const int I_COLUMN_COMPETITION_PLACE = 14;
            const int I_COLUMN_COMPETITION_1 = 15;
            const int I_COLUMN_COMPETITION_2 = 16;
            const int I_COLUMN_COMPETITION_3 = 17;
            const int I_COLUMN_COMPETITION_4 = 18;
            const int I_COLUMN_INSTRUCTOR_1 = 19;
            const int I_COLUMN_INSTRUCTOR_2 = 20;
            const int I_COLUMN_DATE_EXERCISE_1 = 21;

            const int I_COLUMN_COMPETITION_2_A = 23;
            const int I_COLUMN_COMPETITION_2_A_DEGREE = 24;
            const int I_COLUMN_COMPETITION_2_B = 25;
            const int I_COLUMN_COMPETITION_2_B_DEGREE = 26;
            const int I_COLUMN_INSTRUCTOR_1_2 = 27;
            const int I_COLUMN_INSTRUCTOR_2_2 = 28;
            const int I_COLUMN_DATE_EXERCISE_2 = 29;
            const int I_COLUMN_CROSSOUT_2 = 60;

            const int I_COLUMN_VENUE_3 = 31;
            const int I_COLUMN_TYPE_1_3 = 32;
            const int I_COLUMN_TYPE_2_3 = 33;
            const int I_COLUMN_INSTRUCTOR_1_3 = 34;
            const int I_COLUMN_DATE_EXERCISE_3 = 35;

            const int I_COLUMN_VENUE_4 = 37;
            const int I_COLUMN_TYPE_1_4 = 38;
            const int I_COLUMN_TYPE_2_4 = 39;
            const int I_COLUMN_TYPE_3_4 = 40;
            const int I_COLUMN_DATE_EXERCISE_4 = 41;
            const int I_COLUMN_CROSSOUT_4 = 61;

            const int I_COLUMN_VENUE_5 = 43;
            const int I_COLUMN_COMPETITION_5 = 44;
            const int I_COLUMN_DATE_COMPETITION_5 = 45;
            const int I_COLUMN_VENUE_5_2 = 46;
            const int I_COLUMN_COMPETITION_5_2 = 47;
            const int I_COLUMN_DATE_COMPETITION_5_2 = 48;

            const int I_COLUMN_DATE_EXERCISE_6 = 50;
            const int I_COLUMN_INSTRUCTOR_1_6 = 51;
            const int I_COLUMN_DATE_COMPETITION_6 = 52;
            const int I_COLUMN_INSTRUCTOR_2_6 = 53;
            const int I_COLUMN_DATE_COMPETITION_6_2 = 54;
            const int I_COLUMN_INSTRUCTOR_1_6_2 = 55;
            const int I_COLUMN_DATE_COMPETITION_6_3 = 56;
            const int I_COLUMN_INSTRUCTOR_2_6_2 = 57;

            bool bResult = false;
            try
            {
                // Personal data uses the same columns as the standard layout, but column 9 is not
                // read.
                oLicenceModel.m_strIdentifier = strLineElements[I_COLUMN_REGISTRATION_ID];
                oLicenceModel.m_oPersonnelModel.m_strNameFirst = strLineElements[I_COLUMN_FIRST_NAME];
                oLicenceModel.m_oPersonnelModel.m_strName = strLineElements[I_COLUMN_NAME];
                oLicenceModel.m_oPersonnelModel.m_oDayOfBirth = DateTimeConvert(strLineElements[I_COLUMN_DAY_OF_BIRTH]);
                oLicenceModel.m_oPersonnelModel.m_strBirthplace = strLineElements[I_COLUMN_BIRTHPLACE];
                // No picture is loaded for this type: a new 10-byte array is stored, and
                // m_strPicturePath is not assigned, so it keeps whatever value the model held
                // before.
                oLicenceModel.m_oPersonnelModel.m_oPicture = new byte[10];
                int nIndex = 0;
                ((Page1Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[3];
                nIndex++;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE];
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_VENUE]);
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = false;
                string strCrossout = strLineElements[I_COLUMN_CROSSOUT];
                if (strCrossout.Length >= 4)
                {
                    if (strCrossout[1] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                    if (strCrossout[3] == '1') { ((Page2Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = true; }
                }
                // Page 3 takes nine cells from columns 13 to 21, the last one converted to a date.
                nIndex++;
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_COMPETITION];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION_PLACE];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_COMPETITION_1];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_COMPETITION_2];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField5 = strLineElements[I_COLUMN_COMPETITION_3];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField6 = strLineElements[I_COLUMN_COMPETITION_4];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2];
                ((Page3FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_1]);
                nIndex++;
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_COMPETITION_2_A];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION_2_A_DEGREE];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_COMPETITION_2_B];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_COMPETITION_2_B_DEGREE];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_2];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2_2];
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_2]);
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                // Page 4 has only two flags here, so only characters 1 and 2 are read and a length
                // of 3 is enough; example: x10 sets flag 1 only.
                strCrossout = strLineElements[I_COLUMN_CROSSOUT_2];
                if (strCrossout.Length >= 3)
                {
                    if (strCrossout[1] == '1') { ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page4FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                }
                nIndex++;
                ((Page5FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_3];
                ((Page5FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_TYPE_1_3];
                ((Page5FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_TYPE_2_3];
                ((Page5FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_3];
                ((Page5FA20Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_3]);
                nIndex++;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_TYPE_1_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_TYPE_2_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_TYPE_3_4];
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_4]);
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = false;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = false;
                ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = false;
                // Same three-flag rule as in the standard layout, read from column 61.
                strCrossout = strLineElements[I_COLUMN_CROSSOUT_4];
                if (strCrossout.Length >= 4)
                {
                    if (strCrossout[1] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout1 = true; }
                    if (strCrossout[2] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout2 = true; }
                    if (strCrossout[3] == '1') { ((Page6Model)oLicenceModel.m_oPageModel[nIndex]).m_bCrossout3 = true; }
                }
                nIndex++;
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField1 = strLineElements[I_COLUMN_VENUE_5];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField2 = strLineElements[I_COLUMN_COMPETITION_5];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_5]);
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField3 = strLineElements[I_COLUMN_VENUE_5_2];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_strField4 = strLineElements[I_COLUMN_COMPETITION_5_2];
                ((Page7Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate2 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_5_2]);
                nIndex++;
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate1 = DateTimeConvert(strLineElements[I_COLUMN_DATE_EXERCISE_6]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor1 = strLineElements[I_COLUMN_INSTRUCTOR_1_6];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate2 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor2 = strLineElements[I_COLUMN_INSTRUCTOR_2_6];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate3 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6_2]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor3 = strLineElements[I_COLUMN_INSTRUCTOR_1_6_2];
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_oDate4 = DateTimeConvert(strLineElements[I_COLUMN_DATE_COMPETITION_6_3]);
                ((Page8Model)oLicenceModel.m_oPageModel[nIndex]).m_strInstructor4 = strLineElements[I_COLUMN_INSTRUCTOR_2_6_2];
                bResult = true;
            }
            catch (Exception) { bResult = false; }
            return bResult;
        }

        /// <summary>
        /// Shifts every element after nIndex one place to the left, then shrinks the array by one;
        /// ref is needed because Array.Resize replaces the array and the caller's variable must
        /// point at the new one. Example: [a, b, c] with nIndex 1 becomes [a, c, c] and then [a,
        /// c]. Exceptions are swallowed; for an empty array, Resize to length -1 throws and the
        /// array comes back unchanged.
        /// </summary>
        private static void RemoveAt<T>(ref T[] array, int nIndex) {
            try
            {
                for (int i = nIndex; i < array.Length - 1; i++)
                {
                    array[i] = array[i + 1];
                }
                Array.Resize(ref array, array.Length - 1);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns null only for a blank string. Text is parsed with the de-DE culture, so the day
        /// comes before the month and dots separate the parts. Text that does not parse yields 1
        /// January 1900 instead of null. A null argument makes Trim throw, and the outer catch
        /// returns the same 1900 value.
        /// </summary>
        private DateTime? DateTimeConvert(string strDate)
        {
            // Preset so that both catch paths fall through and return this value.
            DateTime Date = new DateTime(1900, 1, 1);
            try
            {
                if (strDate.Trim() == "") { return null; }
                System.Globalization.CultureInfo oCultureDe = new System.Globalization.CultureInfo("de-DE");
                try
                {
                    Date = Convert.ToDateTime(strDate.Trim(), oCultureDe);
                }
                catch (Exception) { Date = new DateTime(1900, 1, 1); }
            }
            catch (Exception) { }
            return Date;
        }
    }
}
