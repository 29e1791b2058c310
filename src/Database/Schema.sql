-- Schema of the licence database, version 200. Runs on a new database and again on an older one:
-- each part is created only where it is missing, and the procedures are replaced.
IF OBJECT_ID(N'dbo.DatabaseVersion', N'U') IS NULL
    CREATE TABLE dbo.DatabaseVersion (Version int NOT NULL);
GO
IF OBJECT_ID(N'dbo.Licence', N'U') IS NULL
    CREATE TABLE dbo.Licence (
        licence_id int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Licence PRIMARY KEY,
        Type int NOT NULL,
        Identifier nvarchar(100) NOT NULL CONSTRAINT UQ_Licence_Identifier UNIQUE);
GO
IF COL_LENGTH(N'dbo.Licence', N'NameFirst') IS NULL ALTER TABLE dbo.Licence ADD NameFirst nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'NameFirstFormatting') IS NULL ALTER TABLE dbo.Licence ADD NameFirstFormatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Name') IS NULL ALTER TABLE dbo.Licence ADD Name nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'NameFormatting') IS NULL ALTER TABLE dbo.Licence ADD NameFormatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'DayOfBirth') IS NULL ALTER TABLE dbo.Licence ADD DayOfBirth datetime;
IF COL_LENGTH(N'dbo.Licence', N'DayOfBirthFormatting') IS NULL ALTER TABLE dbo.Licence ADD DayOfBirthFormatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Birthplace') IS NULL ALTER TABLE dbo.Licence ADD Birthplace nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'BirthplaceFormatting') IS NULL ALTER TABLE dbo.Licence ADD BirthplaceFormatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Picture') IS NULL ALTER TABLE dbo.Licence ADD Picture varbinary(max);
IF COL_LENGTH(N'dbo.Licence', N'PicturePath') IS NULL ALTER TABLE dbo.Licence ADD PicturePath nvarchar(max) NOT NULL CONSTRAINT DF_Licence_PicturePath DEFAULT N'';
IF COL_LENGTH(N'dbo.Licence', N'Page1Field1') IS NULL ALTER TABLE dbo.Licence ADD Page1Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page1Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page1Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page2Field1') IS NULL ALTER TABLE dbo.Licence ADD Page2Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page2Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page2Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page2Crossout1') IS NULL ALTER TABLE dbo.Licence ADD Page2Crossout1 bit NOT NULL CONSTRAINT DF_Licence_Page2Crossout1 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page2Crossout2') IS NULL ALTER TABLE dbo.Licence ADD Page2Crossout2 bit NOT NULL CONSTRAINT DF_Licence_Page2Crossout2 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page2Crossout3') IS NULL ALTER TABLE dbo.Licence ADD Page2Crossout3 bit NOT NULL CONSTRAINT DF_Licence_Page2Crossout3 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page2Date1') IS NULL ALTER TABLE dbo.Licence ADD Page2Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page2Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page2Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field1') IS NULL ALTER TABLE dbo.Licence ADD Page3Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field2') IS NULL ALTER TABLE dbo.Licence ADD Page3Field2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Instructor1') IS NULL ALTER TABLE dbo.Licence ADD Page3Instructor1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Instructor1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Instructor1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Instructor2') IS NULL ALTER TABLE dbo.Licence ADD Page3Instructor2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Instructor2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Instructor2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Date1') IS NULL ALTER TABLE dbo.Licence ADD Page3Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page3Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field1') IS NULL ALTER TABLE dbo.Licence ADD Page4Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field2') IS NULL ALTER TABLE dbo.Licence ADD Page4Field2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Field2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field3') IS NULL ALTER TABLE dbo.Licence ADD Page4Field3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Field3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field4') IS NULL ALTER TABLE dbo.Licence ADD Page4Field4 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Field4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Field4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Crossout1') IS NULL ALTER TABLE dbo.Licence ADD Page4Crossout1 bit NOT NULL CONSTRAINT DF_Licence_Page4Crossout1 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page4Crossout2') IS NULL ALTER TABLE dbo.Licence ADD Page4Crossout2 bit NOT NULL CONSTRAINT DF_Licence_Page4Crossout2 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page4Crossout3') IS NULL ALTER TABLE dbo.Licence ADD Page4Crossout3 bit NOT NULL CONSTRAINT DF_Licence_Page4Crossout3 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page4Instructor1') IS NULL ALTER TABLE dbo.Licence ADD Page4Instructor1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Instructor1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Instructor1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Instructor2') IS NULL ALTER TABLE dbo.Licence ADD Page4Instructor2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Instructor2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Instructor2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page4Date1') IS NULL ALTER TABLE dbo.Licence ADD Page4Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page4Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page4Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Field1') IS NULL ALTER TABLE dbo.Licence ADD Page5Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Field2') IS NULL ALTER TABLE dbo.Licence ADD Page5Field2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Field2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Field2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Instructor1') IS NULL ALTER TABLE dbo.Licence ADD Page5Instructor1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Instructor1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Instructor1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Instructor2') IS NULL ALTER TABLE dbo.Licence ADD Page5Instructor2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Instructor2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Instructor2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Date1') IS NULL ALTER TABLE dbo.Licence ADD Page5Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page5Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Date2') IS NULL ALTER TABLE dbo.Licence ADD Page5Date2 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page5Date2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Date2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field1') IS NULL ALTER TABLE dbo.Licence ADD Page6Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page6Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field2') IS NULL ALTER TABLE dbo.Licence ADD Page6Field2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page6Field2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field3') IS NULL ALTER TABLE dbo.Licence ADD Page6Field3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page6Field3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field4') IS NULL ALTER TABLE dbo.Licence ADD Page6Field4 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Field4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page6Field4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page6Crossout1') IS NULL ALTER TABLE dbo.Licence ADD Page6Crossout1 bit NOT NULL CONSTRAINT DF_Licence_Page6Crossout1 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page6Crossout2') IS NULL ALTER TABLE dbo.Licence ADD Page6Crossout2 bit NOT NULL CONSTRAINT DF_Licence_Page6Crossout2 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page6Crossout3') IS NULL ALTER TABLE dbo.Licence ADD Page6Crossout3 bit NOT NULL CONSTRAINT DF_Licence_Page6Crossout3 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page6Date1') IS NULL ALTER TABLE dbo.Licence ADD Page6Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page6Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page6Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field1') IS NULL ALTER TABLE dbo.Licence ADD Page7Field1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Field1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field2') IS NULL ALTER TABLE dbo.Licence ADD Page7Field2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Field2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field3') IS NULL ALTER TABLE dbo.Licence ADD Page7Field3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Field3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field4') IS NULL ALTER TABLE dbo.Licence ADD Page7Field4 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Field4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Field4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Date1') IS NULL ALTER TABLE dbo.Licence ADD Page7Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page7Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page7Date2') IS NULL ALTER TABLE dbo.Licence ADD Page7Date2 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page7Date2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page7Date2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor1') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor1 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor2') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor2 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor3') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor4') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor4 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Instructor4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Instructor4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Date1') IS NULL ALTER TABLE dbo.Licence ADD Page8Date1 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page8Date1Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Date1Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Date2') IS NULL ALTER TABLE dbo.Licence ADD Page8Date2 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page8Date2Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Date2Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Date3') IS NULL ALTER TABLE dbo.Licence ADD Page8Date3 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page8Date3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Date3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page8Date4') IS NULL ALTER TABLE dbo.Licence ADD Page8Date4 datetime;
IF COL_LENGTH(N'dbo.Licence', N'Page8Date4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page8Date4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field3') IS NULL ALTER TABLE dbo.Licence ADD Page3Field3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field3Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field4') IS NULL ALTER TABLE dbo.Licence ADD Page3Field4 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field4Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field4Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field5') IS NULL ALTER TABLE dbo.Licence ADD Page3Field5 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field5Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field5Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field6') IS NULL ALTER TABLE dbo.Licence ADD Page3Field6 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Field6Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page3Field6Formatting nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page3Crossout1') IS NULL ALTER TABLE dbo.Licence ADD Page3Crossout1 bit NOT NULL CONSTRAINT DF_Licence_Page3Crossout1 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page3Crossout2') IS NULL ALTER TABLE dbo.Licence ADD Page3Crossout2 bit NOT NULL CONSTRAINT DF_Licence_Page3Crossout2 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page3Crossout3') IS NULL ALTER TABLE dbo.Licence ADD Page3Crossout3 bit NOT NULL CONSTRAINT DF_Licence_Page3Crossout3 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page3Crossout4') IS NULL ALTER TABLE dbo.Licence ADD Page3Crossout4 bit NOT NULL CONSTRAINT DF_Licence_Page3Crossout4 DEFAULT 0;
IF COL_LENGTH(N'dbo.Licence', N'Page5Field3') IS NULL ALTER TABLE dbo.Licence ADD Page5Field3 nvarchar(max);
IF COL_LENGTH(N'dbo.Licence', N'Page5Field3Formatting') IS NULL ALTER TABLE dbo.Licence ADD Page5Field3Formatting nvarchar(max);
GO
CREATE OR ALTER PROCEDURE dbo.sp_VersionSelect
AS
BEGIN
    SET NOCOUNT ON;
    SELECT MAX(Version) AS Version FROM dbo.DatabaseVersion;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceTypeSelect
    @nLicence_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Type FROM dbo.Licence WHERE licence_id = @nLicence_id;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceListAllSelect
AS
BEGIN
    SET NOCOUNT ON;
    SELECT licence_id, Identifier, NameFirst, Name, Type, Page1Field1 AS RegistrationNumber, Page2Date1 AS DateQualification
    FROM dbo.Licence;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceListSelect
    @nType int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT licence_id, Identifier, NameFirst, Name, Type, Page1Field1 AS RegistrationNumber, Page2Date1 AS DateQualification
    FROM dbo.Licence WHERE Type = @nType;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceDelete
    @nLicence_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.Licence WHERE licence_id = @nLicence_id;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceSelect
    @nLicence_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT licence_id, Type, Identifier,
        NameFirst, NameFirstFormatting, Name, NameFormatting, DayOfBirth, DayOfBirthFormatting,
        Birthplace, BirthplaceFormatting, Picture, PicturePath, Page1Field1, Page1Field1Formatting,
        Page2Field1, Page2Field1Formatting, Page2Crossout1, Page2Crossout2, Page2Crossout3, Page2Date1,
        Page2Date1Formatting, Page3Field1, Page3Field1Formatting, Page3Field2, Page3Field2Formatting, Page3Instructor1,
        Page3Instructor1Formatting, Page3Instructor2, Page3Instructor2Formatting, Page3Date1, Page3Date1Formatting, Page4Field1,
        Page4Field1Formatting, Page4Field2, Page4Field2Formatting, Page4Field3, Page4Field3Formatting, Page4Field4,
        Page4Field4Formatting, Page4Crossout1, Page4Crossout2, Page4Crossout3, Page4Instructor1, Page4Instructor1Formatting,
        Page4Instructor2, Page4Instructor2Formatting, Page4Date1, Page4Date1Formatting, Page5Field1, Page5Field1Formatting,
        Page5Field2, Page5Field2Formatting, Page5Instructor1, Page5Instructor1Formatting, Page5Instructor2, Page5Instructor2Formatting,
        Page5Date1, Page5Date1Formatting, Page5Date2, Page5Date2Formatting, Page6Field1, Page6Field1Formatting,
        Page6Field2, Page6Field2Formatting, Page6Field3, Page6Field3Formatting, Page6Field4, Page6Field4Formatting,
        Page6Crossout1, Page6Crossout2, Page6Crossout3, Page6Date1, Page6Date1Formatting, Page7Field1,
        Page7Field1Formatting, Page7Field2, Page7Field2Formatting, Page7Field3, Page7Field3Formatting, Page7Field4,
        Page7Field4Formatting, Page7Date1, Page7Date1Formatting, Page7Date2, Page7Date2Formatting, Page8Instructor1,
        Page8Instructor1Formatting, Page8Instructor2, Page8Instructor2Formatting, Page8Instructor3, Page8Instructor3Formatting, Page8Instructor4,
        Page8Instructor4Formatting, Page8Date1, Page8Date1Formatting, Page8Date2, Page8Date2Formatting, Page8Date3,
        Page8Date3Formatting, Page8Date4, Page8Date4Formatting
    FROM dbo.Licence WHERE licence_id = @nLicence_id;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceInsert
    @nType int,
    @strIdentifier nvarchar(100),
    @strNameFirst nvarchar(max),
    @strNameFirstFormatting nvarchar(max),
    @strName nvarchar(max),
    @strNameFormatting nvarchar(max),
    @dateDayOfBirth datetime,
    @strDayOfBirthFormatting nvarchar(max),
    @strBirthplace nvarchar(max),
    @strBirthplaceFormatting nvarchar(max),
    @oPicture varbinary(max),
    @strPicturePath nvarchar(max),
    @strPage1Field1 nvarchar(max),
    @strPage1Field1Formatting nvarchar(max),
    @strPage2Field1 nvarchar(max),
    @strPage2Field1Formatting nvarchar(max),
    @bPage2Crossout1 bit,
    @bPage2Crossout2 bit,
    @bPage2Crossout3 bit,
    @datePage2Date1 datetime,
    @strPage2Date1Formatting nvarchar(max),
    @strPage3Field1 nvarchar(max),
    @strPage3Field1Formatting nvarchar(max),
    @strPage3Field2 nvarchar(max),
    @strPage3Field2Formatting nvarchar(max),
    @strPage3Instructor1 nvarchar(max),
    @strPage3Instructor1Formatting nvarchar(max),
    @strPage3Instructor2 nvarchar(max),
    @strPage3Instructor2Formatting nvarchar(max),
    @datePage3Date1 datetime,
    @strPage3Date1Formatting nvarchar(max),
    @strPage4Field1 nvarchar(max),
    @strPage4Field1Formatting nvarchar(max),
    @strPage4Field2 nvarchar(max),
    @strPage4Field2Formatting nvarchar(max),
    @strPage4Field3 nvarchar(max),
    @strPage4Field3Formatting nvarchar(max),
    @strPage4Field4 nvarchar(max),
    @strPage4Field4Formatting nvarchar(max),
    @bPage4Crossout1 bit,
    @bPage4Crossout2 bit,
    @bPage4Crossout3 bit,
    @strPage4Instructor1 nvarchar(max),
    @strPage4Instructor1Formatting nvarchar(max),
    @strPage4Instructor2 nvarchar(max),
    @strPage4Instructor2Formatting nvarchar(max),
    @datePage4Date1 datetime,
    @strPage4Date1Formatting nvarchar(max),
    @strPage5Field1 nvarchar(max),
    @strPage5Field1Formatting nvarchar(max),
    @strPage5Field2 nvarchar(max),
    @strPage5Field2Formatting nvarchar(max),
    @strPage5Instructor1 nvarchar(max),
    @strPage5Instructor1Formatting nvarchar(max),
    @strPage5Instructor2 nvarchar(max),
    @strPage5Instructor2Formatting nvarchar(max),
    @datePage5Date1 datetime,
    @strPage5Date1Formatting nvarchar(max),
    @datePage5Date2 datetime,
    @strPage5Date2Formatting nvarchar(max),
    @strPage6Field1 nvarchar(max),
    @strPage6Field1Formatting nvarchar(max),
    @strPage6Field2 nvarchar(max),
    @strPage6Field2Formatting nvarchar(max),
    @strPage6Field3 nvarchar(max),
    @strPage6Field3Formatting nvarchar(max),
    @strPage6Field4 nvarchar(max),
    @strPage6Field4Formatting nvarchar(max),
    @bPage6Crossout1 bit,
    @bPage6Crossout2 bit,
    @bPage6Crossout3 bit,
    @datePage6Date1 datetime,
    @strPage6Date1Formatting nvarchar(max),
    @strPage7Field1 nvarchar(max),
    @strPage7Field1Formatting nvarchar(max),
    @strPage7Field2 nvarchar(max),
    @strPage7Field2Formatting nvarchar(max),
    @strPage7Field3 nvarchar(max),
    @strPage7Field3Formatting nvarchar(max),
    @strPage7Field4 nvarchar(max),
    @strPage7Field4Formatting nvarchar(max),
    @datePage7Date1 datetime,
    @strPage7Date1Formatting nvarchar(max),
    @datePage7Date2 datetime,
    @strPage7Date2Formatting nvarchar(max),
    @strPage8Instructor1 nvarchar(max),
    @strPage8Instructor1Formatting nvarchar(max),
    @strPage8Instructor2 nvarchar(max),
    @strPage8Instructor2Formatting nvarchar(max),
    @strPage8Instructor3 nvarchar(max),
    @strPage8Instructor3Formatting nvarchar(max),
    @strPage8Instructor4 nvarchar(max),
    @strPage8Instructor4Formatting nvarchar(max),
    @datePage8Date1 datetime,
    @strPage8Date1Formatting nvarchar(max),
    @datePage8Date2 datetime,
    @strPage8Date2Formatting nvarchar(max),
    @datePage8Date3 datetime,
    @strPage8Date3Formatting nvarchar(max),
    @datePage8Date4 datetime,
    @strPage8Date4Formatting nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT * FROM dbo.Licence WHERE Identifier = @strIdentifier)
        THROW 60000, N'The identifier exists already.', 1;
    INSERT INTO dbo.Licence (Type, Identifier,
        NameFirst, NameFirstFormatting, Name, NameFormatting, DayOfBirth, DayOfBirthFormatting,
        Birthplace, BirthplaceFormatting, Picture, PicturePath, Page1Field1, Page1Field1Formatting,
        Page2Field1, Page2Field1Formatting, Page2Crossout1, Page2Crossout2, Page2Crossout3, Page2Date1,
        Page2Date1Formatting, Page3Field1, Page3Field1Formatting, Page3Field2, Page3Field2Formatting, Page3Instructor1,
        Page3Instructor1Formatting, Page3Instructor2, Page3Instructor2Formatting, Page3Date1, Page3Date1Formatting, Page4Field1,
        Page4Field1Formatting, Page4Field2, Page4Field2Formatting, Page4Field3, Page4Field3Formatting, Page4Field4,
        Page4Field4Formatting, Page4Crossout1, Page4Crossout2, Page4Crossout3, Page4Instructor1, Page4Instructor1Formatting,
        Page4Instructor2, Page4Instructor2Formatting, Page4Date1, Page4Date1Formatting, Page5Field1, Page5Field1Formatting,
        Page5Field2, Page5Field2Formatting, Page5Instructor1, Page5Instructor1Formatting, Page5Instructor2, Page5Instructor2Formatting,
        Page5Date1, Page5Date1Formatting, Page5Date2, Page5Date2Formatting, Page6Field1, Page6Field1Formatting,
        Page6Field2, Page6Field2Formatting, Page6Field3, Page6Field3Formatting, Page6Field4, Page6Field4Formatting,
        Page6Crossout1, Page6Crossout2, Page6Crossout3, Page6Date1, Page6Date1Formatting, Page7Field1,
        Page7Field1Formatting, Page7Field2, Page7Field2Formatting, Page7Field3, Page7Field3Formatting, Page7Field4,
        Page7Field4Formatting, Page7Date1, Page7Date1Formatting, Page7Date2, Page7Date2Formatting, Page8Instructor1,
        Page8Instructor1Formatting, Page8Instructor2, Page8Instructor2Formatting, Page8Instructor3, Page8Instructor3Formatting, Page8Instructor4,
        Page8Instructor4Formatting, Page8Date1, Page8Date1Formatting, Page8Date2, Page8Date2Formatting, Page8Date3,
        Page8Date3Formatting, Page8Date4, Page8Date4Formatting)
    VALUES (@nType, @strIdentifier,
        @strNameFirst, @strNameFirstFormatting, @strName, @strNameFormatting, @dateDayOfBirth, @strDayOfBirthFormatting,
        @strBirthplace, @strBirthplaceFormatting, @oPicture, @strPicturePath, @strPage1Field1, @strPage1Field1Formatting,
        @strPage2Field1, @strPage2Field1Formatting, @bPage2Crossout1, @bPage2Crossout2, @bPage2Crossout3, @datePage2Date1,
        @strPage2Date1Formatting, @strPage3Field1, @strPage3Field1Formatting, @strPage3Field2, @strPage3Field2Formatting, @strPage3Instructor1,
        @strPage3Instructor1Formatting, @strPage3Instructor2, @strPage3Instructor2Formatting, @datePage3Date1, @strPage3Date1Formatting, @strPage4Field1,
        @strPage4Field1Formatting, @strPage4Field2, @strPage4Field2Formatting, @strPage4Field3, @strPage4Field3Formatting, @strPage4Field4,
        @strPage4Field4Formatting, @bPage4Crossout1, @bPage4Crossout2, @bPage4Crossout3, @strPage4Instructor1, @strPage4Instructor1Formatting,
        @strPage4Instructor2, @strPage4Instructor2Formatting, @datePage4Date1, @strPage4Date1Formatting, @strPage5Field1, @strPage5Field1Formatting,
        @strPage5Field2, @strPage5Field2Formatting, @strPage5Instructor1, @strPage5Instructor1Formatting, @strPage5Instructor2, @strPage5Instructor2Formatting,
        @datePage5Date1, @strPage5Date1Formatting, @datePage5Date2, @strPage5Date2Formatting, @strPage6Field1, @strPage6Field1Formatting,
        @strPage6Field2, @strPage6Field2Formatting, @strPage6Field3, @strPage6Field3Formatting, @strPage6Field4, @strPage6Field4Formatting,
        @bPage6Crossout1, @bPage6Crossout2, @bPage6Crossout3, @datePage6Date1, @strPage6Date1Formatting, @strPage7Field1,
        @strPage7Field1Formatting, @strPage7Field2, @strPage7Field2Formatting, @strPage7Field3, @strPage7Field3Formatting, @strPage7Field4,
        @strPage7Field4Formatting, @datePage7Date1, @strPage7Date1Formatting, @datePage7Date2, @strPage7Date2Formatting, @strPage8Instructor1,
        @strPage8Instructor1Formatting, @strPage8Instructor2, @strPage8Instructor2Formatting, @strPage8Instructor3, @strPage8Instructor3Formatting, @strPage8Instructor4,
        @strPage8Instructor4Formatting, @datePage8Date1, @strPage8Date1Formatting, @datePage8Date2, @strPage8Date2Formatting, @datePage8Date3,
        @strPage8Date3Formatting, @datePage8Date4, @strPage8Date4Formatting);
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceUpdate
    @nLicence_id int,
    @strIdentifier nvarchar(100),
    @strNameFirst nvarchar(max),
    @strNameFirstFormatting nvarchar(max),
    @strName nvarchar(max),
    @strNameFormatting nvarchar(max),
    @dateDayOfBirth datetime,
    @strDayOfBirthFormatting nvarchar(max),
    @strBirthplace nvarchar(max),
    @strBirthplaceFormatting nvarchar(max),
    @oPicture varbinary(max),
    @strPicturePath nvarchar(max),
    @strPage1Field1 nvarchar(max),
    @strPage1Field1Formatting nvarchar(max),
    @strPage2Field1 nvarchar(max),
    @strPage2Field1Formatting nvarchar(max),
    @bPage2Crossout1 bit,
    @bPage2Crossout2 bit,
    @bPage2Crossout3 bit,
    @datePage2Date1 datetime,
    @strPage2Date1Formatting nvarchar(max),
    @strPage3Field1 nvarchar(max),
    @strPage3Field1Formatting nvarchar(max),
    @strPage3Field2 nvarchar(max),
    @strPage3Field2Formatting nvarchar(max),
    @strPage3Instructor1 nvarchar(max),
    @strPage3Instructor1Formatting nvarchar(max),
    @strPage3Instructor2 nvarchar(max),
    @strPage3Instructor2Formatting nvarchar(max),
    @datePage3Date1 datetime,
    @strPage3Date1Formatting nvarchar(max),
    @strPage4Field1 nvarchar(max),
    @strPage4Field1Formatting nvarchar(max),
    @strPage4Field2 nvarchar(max),
    @strPage4Field2Formatting nvarchar(max),
    @strPage4Field3 nvarchar(max),
    @strPage4Field3Formatting nvarchar(max),
    @strPage4Field4 nvarchar(max),
    @strPage4Field4Formatting nvarchar(max),
    @bPage4Crossout1 bit,
    @bPage4Crossout2 bit,
    @bPage4Crossout3 bit,
    @strPage4Instructor1 nvarchar(max),
    @strPage4Instructor1Formatting nvarchar(max),
    @strPage4Instructor2 nvarchar(max),
    @strPage4Instructor2Formatting nvarchar(max),
    @datePage4Date1 datetime,
    @strPage4Date1Formatting nvarchar(max),
    @strPage5Field1 nvarchar(max),
    @strPage5Field1Formatting nvarchar(max),
    @strPage5Field2 nvarchar(max),
    @strPage5Field2Formatting nvarchar(max),
    @strPage5Instructor1 nvarchar(max),
    @strPage5Instructor1Formatting nvarchar(max),
    @strPage5Instructor2 nvarchar(max),
    @strPage5Instructor2Formatting nvarchar(max),
    @datePage5Date1 datetime,
    @strPage5Date1Formatting nvarchar(max),
    @datePage5Date2 datetime,
    @strPage5Date2Formatting nvarchar(max),
    @strPage6Field1 nvarchar(max),
    @strPage6Field1Formatting nvarchar(max),
    @strPage6Field2 nvarchar(max),
    @strPage6Field2Formatting nvarchar(max),
    @strPage6Field3 nvarchar(max),
    @strPage6Field3Formatting nvarchar(max),
    @strPage6Field4 nvarchar(max),
    @strPage6Field4Formatting nvarchar(max),
    @bPage6Crossout1 bit,
    @bPage6Crossout2 bit,
    @bPage6Crossout3 bit,
    @datePage6Date1 datetime,
    @strPage6Date1Formatting nvarchar(max),
    @strPage7Field1 nvarchar(max),
    @strPage7Field1Formatting nvarchar(max),
    @strPage7Field2 nvarchar(max),
    @strPage7Field2Formatting nvarchar(max),
    @strPage7Field3 nvarchar(max),
    @strPage7Field3Formatting nvarchar(max),
    @strPage7Field4 nvarchar(max),
    @strPage7Field4Formatting nvarchar(max),
    @datePage7Date1 datetime,
    @strPage7Date1Formatting nvarchar(max),
    @datePage7Date2 datetime,
    @strPage7Date2Formatting nvarchar(max),
    @strPage8Instructor1 nvarchar(max),
    @strPage8Instructor1Formatting nvarchar(max),
    @strPage8Instructor2 nvarchar(max),
    @strPage8Instructor2Formatting nvarchar(max),
    @strPage8Instructor3 nvarchar(max),
    @strPage8Instructor3Formatting nvarchar(max),
    @strPage8Instructor4 nvarchar(max),
    @strPage8Instructor4Formatting nvarchar(max),
    @datePage8Date1 datetime,
    @strPage8Date1Formatting nvarchar(max),
    @datePage8Date2 datetime,
    @strPage8Date2Formatting nvarchar(max),
    @datePage8Date3 datetime,
    @strPage8Date3Formatting nvarchar(max),
    @datePage8Date4 datetime,
    @strPage8Date4Formatting nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT * FROM dbo.Licence WHERE Identifier = @strIdentifier AND licence_id <> @nLicence_id)
        RETURN 60000;
    UPDATE dbo.Licence SET Identifier = @strIdentifier,
        NameFirst = @strNameFirst, NameFirstFormatting = @strNameFirstFormatting, Name = @strName, NameFormatting = @strNameFormatting,
        DayOfBirth = @dateDayOfBirth, DayOfBirthFormatting = @strDayOfBirthFormatting, Birthplace = @strBirthplace, BirthplaceFormatting = @strBirthplaceFormatting,
        Picture = @oPicture, PicturePath = @strPicturePath, Page1Field1 = @strPage1Field1, Page1Field1Formatting = @strPage1Field1Formatting,
        Page2Field1 = @strPage2Field1, Page2Field1Formatting = @strPage2Field1Formatting, Page2Crossout1 = @bPage2Crossout1, Page2Crossout2 = @bPage2Crossout2,
        Page2Crossout3 = @bPage2Crossout3, Page2Date1 = @datePage2Date1, Page2Date1Formatting = @strPage2Date1Formatting, Page3Field1 = @strPage3Field1,
        Page3Field1Formatting = @strPage3Field1Formatting, Page3Field2 = @strPage3Field2, Page3Field2Formatting = @strPage3Field2Formatting, Page3Instructor1 = @strPage3Instructor1,
        Page3Instructor1Formatting = @strPage3Instructor1Formatting, Page3Instructor2 = @strPage3Instructor2, Page3Instructor2Formatting = @strPage3Instructor2Formatting, Page3Date1 = @datePage3Date1,
        Page3Date1Formatting = @strPage3Date1Formatting, Page4Field1 = @strPage4Field1, Page4Field1Formatting = @strPage4Field1Formatting, Page4Field2 = @strPage4Field2,
        Page4Field2Formatting = @strPage4Field2Formatting, Page4Field3 = @strPage4Field3, Page4Field3Formatting = @strPage4Field3Formatting, Page4Field4 = @strPage4Field4,
        Page4Field4Formatting = @strPage4Field4Formatting, Page4Crossout1 = @bPage4Crossout1, Page4Crossout2 = @bPage4Crossout2, Page4Crossout3 = @bPage4Crossout3,
        Page4Instructor1 = @strPage4Instructor1, Page4Instructor1Formatting = @strPage4Instructor1Formatting, Page4Instructor2 = @strPage4Instructor2, Page4Instructor2Formatting = @strPage4Instructor2Formatting,
        Page4Date1 = @datePage4Date1, Page4Date1Formatting = @strPage4Date1Formatting, Page5Field1 = @strPage5Field1, Page5Field1Formatting = @strPage5Field1Formatting,
        Page5Field2 = @strPage5Field2, Page5Field2Formatting = @strPage5Field2Formatting, Page5Instructor1 = @strPage5Instructor1, Page5Instructor1Formatting = @strPage5Instructor1Formatting,
        Page5Instructor2 = @strPage5Instructor2, Page5Instructor2Formatting = @strPage5Instructor2Formatting, Page5Date1 = @datePage5Date1, Page5Date1Formatting = @strPage5Date1Formatting,
        Page5Date2 = @datePage5Date2, Page5Date2Formatting = @strPage5Date2Formatting, Page6Field1 = @strPage6Field1, Page6Field1Formatting = @strPage6Field1Formatting,
        Page6Field2 = @strPage6Field2, Page6Field2Formatting = @strPage6Field2Formatting, Page6Field3 = @strPage6Field3, Page6Field3Formatting = @strPage6Field3Formatting,
        Page6Field4 = @strPage6Field4, Page6Field4Formatting = @strPage6Field4Formatting, Page6Crossout1 = @bPage6Crossout1, Page6Crossout2 = @bPage6Crossout2,
        Page6Crossout3 = @bPage6Crossout3, Page6Date1 = @datePage6Date1, Page6Date1Formatting = @strPage6Date1Formatting, Page7Field1 = @strPage7Field1,
        Page7Field1Formatting = @strPage7Field1Formatting, Page7Field2 = @strPage7Field2, Page7Field2Formatting = @strPage7Field2Formatting, Page7Field3 = @strPage7Field3,
        Page7Field3Formatting = @strPage7Field3Formatting, Page7Field4 = @strPage7Field4, Page7Field4Formatting = @strPage7Field4Formatting, Page7Date1 = @datePage7Date1,
        Page7Date1Formatting = @strPage7Date1Formatting, Page7Date2 = @datePage7Date2, Page7Date2Formatting = @strPage7Date2Formatting, Page8Instructor1 = @strPage8Instructor1,
        Page8Instructor1Formatting = @strPage8Instructor1Formatting, Page8Instructor2 = @strPage8Instructor2, Page8Instructor2Formatting = @strPage8Instructor2Formatting, Page8Instructor3 = @strPage8Instructor3,
        Page8Instructor3Formatting = @strPage8Instructor3Formatting, Page8Instructor4 = @strPage8Instructor4, Page8Instructor4Formatting = @strPage8Instructor4Formatting, Page8Date1 = @datePage8Date1,
        Page8Date1Formatting = @strPage8Date1Formatting, Page8Date2 = @datePage8Date2, Page8Date2Formatting = @strPage8Date2Formatting, Page8Date3 = @datePage8Date3,
        Page8Date3Formatting = @strPage8Date3Formatting, Page8Date4 = @datePage8Date4, Page8Date4Formatting = @strPage8Date4Formatting
    WHERE licence_id = @nLicence_id;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceFA20Select
    @nLicence_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT licence_id, Type, Identifier,
        NameFirst, NameFirstFormatting, Name, NameFormatting, DayOfBirth, DayOfBirthFormatting,
        Birthplace, BirthplaceFormatting, Picture, PicturePath, Page1Field1, Page1Field1Formatting,
        Page2Field1, Page2Field1Formatting, Page2Crossout1, Page2Crossout2, Page2Crossout3, Page2Date1,
        Page2Date1Formatting, Page3Field1, Page3Field1Formatting, Page3Field2, Page3Field2Formatting, Page3Field3,
        Page3Field3Formatting, Page3Field4, Page3Field4Formatting, Page3Field5, Page3Field5Formatting, Page3Field6,
        Page3Field6Formatting, Page3Crossout1, Page3Crossout2, Page3Crossout3, Page3Crossout4, Page3Instructor1,
        Page3Instructor1Formatting, Page3Instructor2, Page3Instructor2Formatting, Page3Date1, Page3Date1Formatting, Page4Field1,
        Page4Field1Formatting, Page4Field2, Page4Field2Formatting, Page4Field3, Page4Field3Formatting, Page4Field4,
        Page4Field4Formatting, Page4Crossout1, Page4Crossout2, Page4Instructor1, Page4Instructor1Formatting, Page4Instructor2,
        Page4Instructor2Formatting, Page4Date1, Page4Date1Formatting, Page5Field1, Page5Field1Formatting, Page5Field2,
        Page5Field2Formatting, Page5Field3, Page5Field3Formatting, Page5Instructor1, Page5Instructor1Formatting, Page5Date1,
        Page5Date1Formatting, Page6Field1, Page6Field1Formatting, Page6Field2, Page6Field2Formatting, Page6Field3,
        Page6Field3Formatting, Page6Field4, Page6Field4Formatting, Page6Crossout1, Page6Crossout2, Page6Crossout3,
        Page6Date1, Page6Date1Formatting, Page7Field1, Page7Field1Formatting, Page7Field2, Page7Field2Formatting,
        Page7Field3, Page7Field3Formatting, Page7Field4, Page7Field4Formatting, Page7Date1, Page7Date1Formatting,
        Page7Date2, Page7Date2Formatting, Page8Instructor1, Page8Instructor1Formatting, Page8Instructor2, Page8Instructor2Formatting,
        Page8Instructor3, Page8Instructor3Formatting, Page8Instructor4, Page8Instructor4Formatting, Page8Date1, Page8Date1Formatting,
        Page8Date2, Page8Date2Formatting, Page8Date3, Page8Date3Formatting, Page8Date4, Page8Date4Formatting
    FROM dbo.Licence WHERE licence_id = @nLicence_id;
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceFA20Insert
    @nType int,
    @strIdentifier nvarchar(100),
    @strNameFirst nvarchar(max),
    @strNameFirstFormatting nvarchar(max),
    @strName nvarchar(max),
    @strNameFormatting nvarchar(max),
    @dateDayOfBirth datetime,
    @strDayOfBirthFormatting nvarchar(max),
    @strBirthplace nvarchar(max),
    @strBirthplaceFormatting nvarchar(max),
    @oPicture varbinary(max),
    @strPicturePath nvarchar(max),
    @strPage1Field1 nvarchar(max),
    @strPage1Field1Formatting nvarchar(max),
    @strPage2Field1 nvarchar(max),
    @strPage2Field1Formatting nvarchar(max),
    @bPage2Crossout1 bit,
    @bPage2Crossout2 bit,
    @bPage2Crossout3 bit,
    @datePage2Date1 datetime,
    @strPage2Date1Formatting nvarchar(max),
    @strPage3Field1 nvarchar(max),
    @strPage3Field1Formatting nvarchar(max),
    @strPage3Field2 nvarchar(max),
    @strPage3Field2Formatting nvarchar(max),
    @strPage3Field3 nvarchar(max),
    @strPage3Field3Formatting nvarchar(max),
    @strPage3Field4 nvarchar(max),
    @strPage3Field4Formatting nvarchar(max),
    @strPage3Field5 nvarchar(max),
    @strPage3Field5Formatting nvarchar(max),
    @strPage3Field6 nvarchar(max),
    @strPage3Field6Formatting nvarchar(max),
    @bPage3Crossout1 bit,
    @bPage3Crossout2 bit,
    @bPage3Crossout3 bit,
    @bPage3Crossout4 bit,
    @strPage3Instructor1 nvarchar(max),
    @strPage3Instructor1Formatting nvarchar(max),
    @strPage3Instructor2 nvarchar(max),
    @strPage3Instructor2Formatting nvarchar(max),
    @datePage3Date1 datetime,
    @strPage3Date1Formatting nvarchar(max),
    @strPage4Field1 nvarchar(max),
    @strPage4Field1Formatting nvarchar(max),
    @strPage4Field2 nvarchar(max),
    @strPage4Field2Formatting nvarchar(max),
    @strPage4Field3 nvarchar(max),
    @strPage4Field3Formatting nvarchar(max),
    @strPage4Field4 nvarchar(max),
    @strPage4Field4Formatting nvarchar(max),
    @bPage4Crossout1 bit,
    @bPage4Crossout2 bit,
    @strPage4Instructor1 nvarchar(max),
    @strPage4Instructor1Formatting nvarchar(max),
    @strPage4Instructor2 nvarchar(max),
    @strPage4Instructor2Formatting nvarchar(max),
    @datePage4Date1 datetime,
    @strPage4Date1Formatting nvarchar(max),
    @strPage5Field1 nvarchar(max),
    @strPage5Field1Formatting nvarchar(max),
    @strPage5Field2 nvarchar(max),
    @strPage5Field2Formatting nvarchar(max),
    @strPage5Field3 nvarchar(max),
    @strPage5Field3Formatting nvarchar(max),
    @strPage5Instructor1 nvarchar(max),
    @strPage5Instructor1Formatting nvarchar(max),
    @datePage5Date1 datetime,
    @strPage5Date1Formatting nvarchar(max),
    @strPage6Field1 nvarchar(max),
    @strPage6Field1Formatting nvarchar(max),
    @strPage6Field2 nvarchar(max),
    @strPage6Field2Formatting nvarchar(max),
    @strPage6Field3 nvarchar(max),
    @strPage6Field3Formatting nvarchar(max),
    @strPage6Field4 nvarchar(max),
    @strPage6Field4Formatting nvarchar(max),
    @bPage6Crossout1 bit,
    @bPage6Crossout2 bit,
    @bPage6Crossout3 bit,
    @datePage6Date1 datetime,
    @strPage6Date1Formatting nvarchar(max),
    @strPage7Field1 nvarchar(max),
    @strPage7Field1Formatting nvarchar(max),
    @strPage7Field2 nvarchar(max),
    @strPage7Field2Formatting nvarchar(max),
    @strPage7Field3 nvarchar(max),
    @strPage7Field3Formatting nvarchar(max),
    @strPage7Field4 nvarchar(max),
    @strPage7Field4Formatting nvarchar(max),
    @datePage7Date1 datetime,
    @strPage7Date1Formatting nvarchar(max),
    @datePage7Date2 datetime,
    @strPage7Date2Formatting nvarchar(max),
    @strPage8Instructor1 nvarchar(max),
    @strPage8Instructor1Formatting nvarchar(max),
    @strPage8Instructor2 nvarchar(max),
    @strPage8Instructor2Formatting nvarchar(max),
    @strPage8Instructor3 nvarchar(max),
    @strPage8Instructor3Formatting nvarchar(max),
    @strPage8Instructor4 nvarchar(max),
    @strPage8Instructor4Formatting nvarchar(max),
    @datePage8Date1 datetime,
    @strPage8Date1Formatting nvarchar(max),
    @datePage8Date2 datetime,
    @strPage8Date2Formatting nvarchar(max),
    @datePage8Date3 datetime,
    @strPage8Date3Formatting nvarchar(max),
    @datePage8Date4 datetime,
    @strPage8Date4Formatting nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT * FROM dbo.Licence WHERE Identifier = @strIdentifier)
        THROW 60000, N'The identifier exists already.', 1;
    INSERT INTO dbo.Licence (Type, Identifier,
        NameFirst, NameFirstFormatting, Name, NameFormatting, DayOfBirth, DayOfBirthFormatting,
        Birthplace, BirthplaceFormatting, Picture, PicturePath, Page1Field1, Page1Field1Formatting,
        Page2Field1, Page2Field1Formatting, Page2Crossout1, Page2Crossout2, Page2Crossout3, Page2Date1,
        Page2Date1Formatting, Page3Field1, Page3Field1Formatting, Page3Field2, Page3Field2Formatting, Page3Field3,
        Page3Field3Formatting, Page3Field4, Page3Field4Formatting, Page3Field5, Page3Field5Formatting, Page3Field6,
        Page3Field6Formatting, Page3Crossout1, Page3Crossout2, Page3Crossout3, Page3Crossout4, Page3Instructor1,
        Page3Instructor1Formatting, Page3Instructor2, Page3Instructor2Formatting, Page3Date1, Page3Date1Formatting, Page4Field1,
        Page4Field1Formatting, Page4Field2, Page4Field2Formatting, Page4Field3, Page4Field3Formatting, Page4Field4,
        Page4Field4Formatting, Page4Crossout1, Page4Crossout2, Page4Instructor1, Page4Instructor1Formatting, Page4Instructor2,
        Page4Instructor2Formatting, Page4Date1, Page4Date1Formatting, Page5Field1, Page5Field1Formatting, Page5Field2,
        Page5Field2Formatting, Page5Field3, Page5Field3Formatting, Page5Instructor1, Page5Instructor1Formatting, Page5Date1,
        Page5Date1Formatting, Page6Field1, Page6Field1Formatting, Page6Field2, Page6Field2Formatting, Page6Field3,
        Page6Field3Formatting, Page6Field4, Page6Field4Formatting, Page6Crossout1, Page6Crossout2, Page6Crossout3,
        Page6Date1, Page6Date1Formatting, Page7Field1, Page7Field1Formatting, Page7Field2, Page7Field2Formatting,
        Page7Field3, Page7Field3Formatting, Page7Field4, Page7Field4Formatting, Page7Date1, Page7Date1Formatting,
        Page7Date2, Page7Date2Formatting, Page8Instructor1, Page8Instructor1Formatting, Page8Instructor2, Page8Instructor2Formatting,
        Page8Instructor3, Page8Instructor3Formatting, Page8Instructor4, Page8Instructor4Formatting, Page8Date1, Page8Date1Formatting,
        Page8Date2, Page8Date2Formatting, Page8Date3, Page8Date3Formatting, Page8Date4, Page8Date4Formatting)
    VALUES (@nType, @strIdentifier,
        @strNameFirst, @strNameFirstFormatting, @strName, @strNameFormatting, @dateDayOfBirth, @strDayOfBirthFormatting,
        @strBirthplace, @strBirthplaceFormatting, @oPicture, @strPicturePath, @strPage1Field1, @strPage1Field1Formatting,
        @strPage2Field1, @strPage2Field1Formatting, @bPage2Crossout1, @bPage2Crossout2, @bPage2Crossout3, @datePage2Date1,
        @strPage2Date1Formatting, @strPage3Field1, @strPage3Field1Formatting, @strPage3Field2, @strPage3Field2Formatting, @strPage3Field3,
        @strPage3Field3Formatting, @strPage3Field4, @strPage3Field4Formatting, @strPage3Field5, @strPage3Field5Formatting, @strPage3Field6,
        @strPage3Field6Formatting, @bPage3Crossout1, @bPage3Crossout2, @bPage3Crossout3, @bPage3Crossout4, @strPage3Instructor1,
        @strPage3Instructor1Formatting, @strPage3Instructor2, @strPage3Instructor2Formatting, @datePage3Date1, @strPage3Date1Formatting, @strPage4Field1,
        @strPage4Field1Formatting, @strPage4Field2, @strPage4Field2Formatting, @strPage4Field3, @strPage4Field3Formatting, @strPage4Field4,
        @strPage4Field4Formatting, @bPage4Crossout1, @bPage4Crossout2, @strPage4Instructor1, @strPage4Instructor1Formatting, @strPage4Instructor2,
        @strPage4Instructor2Formatting, @datePage4Date1, @strPage4Date1Formatting, @strPage5Field1, @strPage5Field1Formatting, @strPage5Field2,
        @strPage5Field2Formatting, @strPage5Field3, @strPage5Field3Formatting, @strPage5Instructor1, @strPage5Instructor1Formatting, @datePage5Date1,
        @strPage5Date1Formatting, @strPage6Field1, @strPage6Field1Formatting, @strPage6Field2, @strPage6Field2Formatting, @strPage6Field3,
        @strPage6Field3Formatting, @strPage6Field4, @strPage6Field4Formatting, @bPage6Crossout1, @bPage6Crossout2, @bPage6Crossout3,
        @datePage6Date1, @strPage6Date1Formatting, @strPage7Field1, @strPage7Field1Formatting, @strPage7Field2, @strPage7Field2Formatting,
        @strPage7Field3, @strPage7Field3Formatting, @strPage7Field4, @strPage7Field4Formatting, @datePage7Date1, @strPage7Date1Formatting,
        @datePage7Date2, @strPage7Date2Formatting, @strPage8Instructor1, @strPage8Instructor1Formatting, @strPage8Instructor2, @strPage8Instructor2Formatting,
        @strPage8Instructor3, @strPage8Instructor3Formatting, @strPage8Instructor4, @strPage8Instructor4Formatting, @datePage8Date1, @strPage8Date1Formatting,
        @datePage8Date2, @strPage8Date2Formatting, @datePage8Date3, @strPage8Date3Formatting, @datePage8Date4, @strPage8Date4Formatting);
END
GO
CREATE OR ALTER PROCEDURE dbo.sp_LicenceFA20Update
    @nLicence_id int,
    @strIdentifier nvarchar(100),
    @strNameFirst nvarchar(max),
    @strNameFirstFormatting nvarchar(max),
    @strName nvarchar(max),
    @strNameFormatting nvarchar(max),
    @dateDayOfBirth datetime,
    @strDayOfBirthFormatting nvarchar(max),
    @strBirthplace nvarchar(max),
    @strBirthplaceFormatting nvarchar(max),
    @oPicture varbinary(max),
    @strPicturePath nvarchar(max),
    @strPage1Field1 nvarchar(max),
    @strPage1Field1Formatting nvarchar(max),
    @strPage2Field1 nvarchar(max),
    @strPage2Field1Formatting nvarchar(max),
    @bPage2Crossout1 bit,
    @bPage2Crossout2 bit,
    @bPage2Crossout3 bit,
    @datePage2Date1 datetime,
    @strPage2Date1Formatting nvarchar(max),
    @strPage3Field1 nvarchar(max),
    @strPage3Field1Formatting nvarchar(max),
    @strPage3Field2 nvarchar(max),
    @strPage3Field2Formatting nvarchar(max),
    @strPage3Field3 nvarchar(max),
    @strPage3Field3Formatting nvarchar(max),
    @strPage3Field4 nvarchar(max),
    @strPage3Field4Formatting nvarchar(max),
    @strPage3Field5 nvarchar(max),
    @strPage3Field5Formatting nvarchar(max),
    @strPage3Field6 nvarchar(max),
    @strPage3Field6Formatting nvarchar(max),
    @bPage3Crossout1 bit,
    @bPage3Crossout2 bit,
    @bPage3Crossout3 bit,
    @bPage3Crossout4 bit,
    @strPage3Instructor1 nvarchar(max),
    @strPage3Instructor1Formatting nvarchar(max),
    @strPage3Instructor2 nvarchar(max),
    @strPage3Instructor2Formatting nvarchar(max),
    @datePage3Date1 datetime,
    @strPage3Date1Formatting nvarchar(max),
    @strPage4Field1 nvarchar(max),
    @strPage4Field1Formatting nvarchar(max),
    @strPage4Field2 nvarchar(max),
    @strPage4Field2Formatting nvarchar(max),
    @strPage4Field3 nvarchar(max),
    @strPage4Field3Formatting nvarchar(max),
    @strPage4Field4 nvarchar(max),
    @strPage4Field4Formatting nvarchar(max),
    @bPage4Crossout1 bit,
    @bPage4Crossout2 bit,
    @strPage4Instructor1 nvarchar(max),
    @strPage4Instructor1Formatting nvarchar(max),
    @strPage4Instructor2 nvarchar(max),
    @strPage4Instructor2Formatting nvarchar(max),
    @datePage4Date1 datetime,
    @strPage4Date1Formatting nvarchar(max),
    @strPage5Field1 nvarchar(max),
    @strPage5Field1Formatting nvarchar(max),
    @strPage5Field2 nvarchar(max),
    @strPage5Field2Formatting nvarchar(max),
    @strPage5Field3 nvarchar(max),
    @strPage5Field3Formatting nvarchar(max),
    @strPage5Instructor1 nvarchar(max),
    @strPage5Instructor1Formatting nvarchar(max),
    @datePage5Date1 datetime,
    @strPage5Date1Formatting nvarchar(max),
    @strPage6Field1 nvarchar(max),
    @strPage6Field1Formatting nvarchar(max),
    @strPage6Field2 nvarchar(max),
    @strPage6Field2Formatting nvarchar(max),
    @strPage6Field3 nvarchar(max),
    @strPage6Field3Formatting nvarchar(max),
    @strPage6Field4 nvarchar(max),
    @strPage6Field4Formatting nvarchar(max),
    @bPage6Crossout1 bit,
    @bPage6Crossout2 bit,
    @bPage6Crossout3 bit,
    @datePage6Date1 datetime,
    @strPage6Date1Formatting nvarchar(max),
    @strPage7Field1 nvarchar(max),
    @strPage7Field1Formatting nvarchar(max),
    @strPage7Field2 nvarchar(max),
    @strPage7Field2Formatting nvarchar(max),
    @strPage7Field3 nvarchar(max),
    @strPage7Field3Formatting nvarchar(max),
    @strPage7Field4 nvarchar(max),
    @strPage7Field4Formatting nvarchar(max),
    @datePage7Date1 datetime,
    @strPage7Date1Formatting nvarchar(max),
    @datePage7Date2 datetime,
    @strPage7Date2Formatting nvarchar(max),
    @strPage8Instructor1 nvarchar(max),
    @strPage8Instructor1Formatting nvarchar(max),
    @strPage8Instructor2 nvarchar(max),
    @strPage8Instructor2Formatting nvarchar(max),
    @strPage8Instructor3 nvarchar(max),
    @strPage8Instructor3Formatting nvarchar(max),
    @strPage8Instructor4 nvarchar(max),
    @strPage8Instructor4Formatting nvarchar(max),
    @datePage8Date1 datetime,
    @strPage8Date1Formatting nvarchar(max),
    @datePage8Date2 datetime,
    @strPage8Date2Formatting nvarchar(max),
    @datePage8Date3 datetime,
    @strPage8Date3Formatting nvarchar(max),
    @datePage8Date4 datetime,
    @strPage8Date4Formatting nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT * FROM dbo.Licence WHERE Identifier = @strIdentifier AND licence_id <> @nLicence_id)
        RETURN 60000;
    UPDATE dbo.Licence SET Identifier = @strIdentifier,
        NameFirst = @strNameFirst, NameFirstFormatting = @strNameFirstFormatting, Name = @strName, NameFormatting = @strNameFormatting,
        DayOfBirth = @dateDayOfBirth, DayOfBirthFormatting = @strDayOfBirthFormatting, Birthplace = @strBirthplace, BirthplaceFormatting = @strBirthplaceFormatting,
        Picture = @oPicture, PicturePath = @strPicturePath, Page1Field1 = @strPage1Field1, Page1Field1Formatting = @strPage1Field1Formatting,
        Page2Field1 = @strPage2Field1, Page2Field1Formatting = @strPage2Field1Formatting, Page2Crossout1 = @bPage2Crossout1, Page2Crossout2 = @bPage2Crossout2,
        Page2Crossout3 = @bPage2Crossout3, Page2Date1 = @datePage2Date1, Page2Date1Formatting = @strPage2Date1Formatting, Page3Field1 = @strPage3Field1,
        Page3Field1Formatting = @strPage3Field1Formatting, Page3Field2 = @strPage3Field2, Page3Field2Formatting = @strPage3Field2Formatting, Page3Field3 = @strPage3Field3,
        Page3Field3Formatting = @strPage3Field3Formatting, Page3Field4 = @strPage3Field4, Page3Field4Formatting = @strPage3Field4Formatting, Page3Field5 = @strPage3Field5,
        Page3Field5Formatting = @strPage3Field5Formatting, Page3Field6 = @strPage3Field6, Page3Field6Formatting = @strPage3Field6Formatting, Page3Crossout1 = @bPage3Crossout1,
        Page3Crossout2 = @bPage3Crossout2, Page3Crossout3 = @bPage3Crossout3, Page3Crossout4 = @bPage3Crossout4, Page3Instructor1 = @strPage3Instructor1,
        Page3Instructor1Formatting = @strPage3Instructor1Formatting, Page3Instructor2 = @strPage3Instructor2, Page3Instructor2Formatting = @strPage3Instructor2Formatting, Page3Date1 = @datePage3Date1,
        Page3Date1Formatting = @strPage3Date1Formatting, Page4Field1 = @strPage4Field1, Page4Field1Formatting = @strPage4Field1Formatting, Page4Field2 = @strPage4Field2,
        Page4Field2Formatting = @strPage4Field2Formatting, Page4Field3 = @strPage4Field3, Page4Field3Formatting = @strPage4Field3Formatting, Page4Field4 = @strPage4Field4,
        Page4Field4Formatting = @strPage4Field4Formatting, Page4Crossout1 = @bPage4Crossout1, Page4Crossout2 = @bPage4Crossout2, Page4Instructor1 = @strPage4Instructor1,
        Page4Instructor1Formatting = @strPage4Instructor1Formatting, Page4Instructor2 = @strPage4Instructor2, Page4Instructor2Formatting = @strPage4Instructor2Formatting, Page4Date1 = @datePage4Date1,
        Page4Date1Formatting = @strPage4Date1Formatting, Page5Field1 = @strPage5Field1, Page5Field1Formatting = @strPage5Field1Formatting, Page5Field2 = @strPage5Field2,
        Page5Field2Formatting = @strPage5Field2Formatting, Page5Field3 = @strPage5Field3, Page5Field3Formatting = @strPage5Field3Formatting, Page5Instructor1 = @strPage5Instructor1,
        Page5Instructor1Formatting = @strPage5Instructor1Formatting, Page5Date1 = @datePage5Date1, Page5Date1Formatting = @strPage5Date1Formatting, Page6Field1 = @strPage6Field1,
        Page6Field1Formatting = @strPage6Field1Formatting, Page6Field2 = @strPage6Field2, Page6Field2Formatting = @strPage6Field2Formatting, Page6Field3 = @strPage6Field3,
        Page6Field3Formatting = @strPage6Field3Formatting, Page6Field4 = @strPage6Field4, Page6Field4Formatting = @strPage6Field4Formatting, Page6Crossout1 = @bPage6Crossout1,
        Page6Crossout2 = @bPage6Crossout2, Page6Crossout3 = @bPage6Crossout3, Page6Date1 = @datePage6Date1, Page6Date1Formatting = @strPage6Date1Formatting,
        Page7Field1 = @strPage7Field1, Page7Field1Formatting = @strPage7Field1Formatting, Page7Field2 = @strPage7Field2, Page7Field2Formatting = @strPage7Field2Formatting,
        Page7Field3 = @strPage7Field3, Page7Field3Formatting = @strPage7Field3Formatting, Page7Field4 = @strPage7Field4, Page7Field4Formatting = @strPage7Field4Formatting,
        Page7Date1 = @datePage7Date1, Page7Date1Formatting = @strPage7Date1Formatting, Page7Date2 = @datePage7Date2, Page7Date2Formatting = @strPage7Date2Formatting,
        Page8Instructor1 = @strPage8Instructor1, Page8Instructor1Formatting = @strPage8Instructor1Formatting, Page8Instructor2 = @strPage8Instructor2, Page8Instructor2Formatting = @strPage8Instructor2Formatting,
        Page8Instructor3 = @strPage8Instructor3, Page8Instructor3Formatting = @strPage8Instructor3Formatting, Page8Instructor4 = @strPage8Instructor4, Page8Instructor4Formatting = @strPage8Instructor4Formatting,
        Page8Date1 = @datePage8Date1, Page8Date1Formatting = @strPage8Date1Formatting, Page8Date2 = @datePage8Date2, Page8Date2Formatting = @strPage8Date2Formatting,
        Page8Date3 = @datePage8Date3, Page8Date3Formatting = @strPage8Date3Formatting, Page8Date4 = @datePage8Date4, Page8Date4Formatting = @strPage8Date4Formatting
    WHERE licence_id = @nLicence_id;
    RETURN 0;
END
GO
IF EXISTS (SELECT * FROM dbo.DatabaseVersion)
    UPDATE dbo.DatabaseVersion SET Version = 200;
ELSE
    INSERT INTO dbo.DatabaseVersion (Version) VALUES (200);
GO
