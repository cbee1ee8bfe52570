-- Tables and stored procedures of the ValriLix domain library, in T-SQL as SQL Server takes it.
-- Batches are separated by GO lines; statements inside a procedure end with a semicolon.

CREATE TABLE [dbo].[Profile] (
    [ProfileId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserId] VARCHAR(50) NULL,
    [GenericUserId] VARCHAR(100) NULL,
    [Name] VARCHAR(200) NULL,
    [Title] VARCHAR(50) NULL,
    [NoKP] VARCHAR(20) NULL,
    [MobileNo] VARCHAR(20) NULL,
    [PhoneNo] VARCHAR(20) NULL,
    [FaxNo] VARCHAR(20) NULL,
    [Address] VARCHAR(500) NULL,
    [City] VARCHAR(50) NULL,
    [Postcode] VARCHAR(10) NULL,
    [Country] VARCHAR(50) NULL,
    [State] VARCHAR(50) NULL,
    [Email] VARCHAR(100) NULL,
    [UserName] VARCHAR(100) NULL,
    [IseAduan] BIT NOT NULL DEFAULT 0,
    [IseCukai] BIT NOT NULL DEFAULT 0,
    [IseKompaun] BIT NOT NULL DEFAULT 0,
    [IsePembekal] BIT NOT NULL DEFAULT 0,
    [IseRancang] BIT NOT NULL DEFAULT 0,
    [IseLandskap] BIT NOT NULL DEFAULT 0,
    [IseBangunan] BIT NOT NULL DEFAULT 0,
    [IseKejuruteraan] BIT NOT NULL DEFAULT 0,
    [IsRancangVerified] BIT NOT NULL DEFAULT 0,
    [IsLandskapVerified] BIT NOT NULL DEFAULT 0,
    [IsKejuruteraanVerified] BIT NOT NULL DEFAULT 0,
    [IsBangunanVerified] BIT NOT NULL DEFAULT 0,
    [IsTaxVerified] BIT NOT NULL DEFAULT 0,
    [PembekalNo] VARCHAR(50) NULL,
    [CukaiNo] VARCHAR(50) NULL,
    [VerificationCode] VARCHAR(100) NULL
)
GO

CREATE TABLE [dbo].[TempUserProfile] (
    [TempUserProfileId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserId] VARCHAR(50) NULL,
    [GenericUserId] VARCHAR(100) NULL,
    [Name] VARCHAR(200) NULL,
    [Title] VARCHAR(50) NULL,
    [NoKP] VARCHAR(20) NULL,
    [MobileNo] VARCHAR(20) NULL,
    [PhoneNo] VARCHAR(20) NULL,
    [FaxNo] VARCHAR(20) NULL,
    [Address] VARCHAR(500) NULL,
    [City] VARCHAR(50) NULL,
    [Postcode] VARCHAR(10) NULL,
    [Country] VARCHAR(50) NULL,
    [State] VARCHAR(50) NULL,
    [Email] VARCHAR(100) NULL,
    [UserName] VARCHAR(100) NULL,
    [IseAduan] BIT NOT NULL DEFAULT 0,
    [IseCukai] BIT NOT NULL DEFAULT 0,
    [IseKompaun] BIT NOT NULL DEFAULT 0,
    [IsePembekal] BIT NOT NULL DEFAULT 0,
    [IseRancang] BIT NOT NULL DEFAULT 0,
    [IseLandskap] BIT NOT NULL DEFAULT 0,
    [IseBangunan] BIT NOT NULL DEFAULT 0,
    [IseKejuruteraan] BIT NOT NULL DEFAULT 0,
    [IsRancangVerified] BIT NOT NULL DEFAULT 0,
    [IsLandskapVerified] BIT NOT NULL DEFAULT 0,
    [IsKejuruteraanVerified] BIT NOT NULL DEFAULT 0,
    [IsBangunanVerified] BIT NOT NULL DEFAULT 0,
    [IsTaxVerified] BIT NOT NULL DEFAULT 0,
    [PembekalNo] VARCHAR(50) NULL,
    [CukaiNo] VARCHAR(50) NULL,
    [VerificationCode] VARCHAR(100) NULL
)
GO

CREATE TABLE [dbo].[ProfileServices] (
    [ProfileServicesId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProfileId] VARCHAR(50) NULL,
    [GenericUserId] VARCHAR(100) NULL,
    [Title] VARCHAR(200) NULL,
    [IsApproved] BIT NOT NULL DEFAULT 0,
    [IsLocked] BIT NOT NULL DEFAULT 0,
    [CreatedDate] DATETIME NOT NULL DEFAULT (GETDATE()),
    [Key] VARCHAR(50) NULL
)
GO

CREATE TABLE [dbo].[EService] (
    [EServiceId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServiceName] VARCHAR(200) NULL,
    [Description] VARCHAR(1000) NULL,
    [CreatedBy] VARCHAR(100) NULL,
    [CreatedDate] DATETIME NOT NULL DEFAULT (GETDATE()),
    [IsLocked] BIT NOT NULL DEFAULT 0,
    [ServiceImagePath] VARCHAR(500) NULL,
    [ServicesUrl] VARCHAR(500) NULL,
    [UserName] VARCHAR(100) NULL,
    [ServiceKey] VARCHAR(50) NULL,
    [Password] VARCHAR(100) NULL,
    [RequiredApproval] BIT NOT NULL DEFAULT 0,
    [IsDefaultService] BIT NOT NULL DEFAULT 0,
    [IsApproved] BIT NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[ChangeLog] (
    [ChangeLogId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ChangeLogName] VARCHAR(100) NULL,
    [EventId] INT NOT NULL,
    [ChangeLogType] VARCHAR(20) NOT NULL,
    [Message] VARCHAR(2000) NULL,
    [CreatedDate] DATETIME NOT NULL,
    [UserId] VARCHAR(100) NULL
)
GO

CREATE TABLE [dbo].[TemporaryPassword] (
    [TemporaryPasswordId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserId] VARCHAR(100) NULL,
    [Password] VARCHAR(100) NULL,
    [Email] VARCHAR(100) NULL,
    [CreatedDate] SMALLDATETIME NOT NULL,
    [IsTemporary] BIT NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[TemporaryGuid] (
    [TemporaryGuid] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [GuidUserId] NVARCHAR(100) NULL
)
GO

CREATE TABLE [dbo].[TempAduanPassword] (
    [UserName] VARCHAR(100) NOT NULL,
    [Password] VARCHAR(100) NOT NULL
)
GO

CREATE TABLE [dbo].[BinaryStore] (
    [StoreId] VARCHAR(100) NOT NULL PRIMARY KEY,
    [Content] VARBINARY(MAX) NOT NULL,
    [Extension] VARCHAR(20) NULL
)
GO

CREATE PROCEDURE [dbo].[Sproc_Profile_AddNew]
    @ProfileId INT OUTPUT,
    @UserId VARCHAR(50) = NULL,
    @GenericUserId VARCHAR(100) = NULL,
    @Name VARCHAR(200) = NULL,
    @Title VARCHAR(50) = NULL,
    @NoKP VARCHAR(20) = NULL,
    @MobileNo VARCHAR(20) = NULL,
    @PhoneNo VARCHAR(20) = NULL,
    @FaxNo VARCHAR(20) = NULL,
    @Address VARCHAR(500) = NULL,
    @City VARCHAR(50) = NULL,
    @Postcode VARCHAR(10) = NULL,
    @Country VARCHAR(50) = NULL,
    @State VARCHAR(50) = NULL,
    @Email VARCHAR(100) = NULL,
    @UserName VARCHAR(100) = NULL,
    @IseAduan BIT,
    @IseCukai BIT,
    @IseKompaun BIT,
    @IsePembekal BIT,
    @IseRancang BIT,
    @IseLandskap BIT,
    @IseBangunan BIT,
    @IseKejuruteraan BIT,
    @IsRancangVerified BIT,
    @IsLandskapVerified BIT,
    @IsKejuruteraanVerified BIT,
    @IsBangunanVerified BIT,
    @IsTaxVerified BIT,
    @PembekalNo VARCHAR(50) = NULL,
    @CukaiNo VARCHAR(50) = NULL,
    @VerificationCode VARCHAR(100) = NULL
AS
BEGIN
    INSERT INTO [dbo].[Profile] ([UserId], [GenericUserId], [Name], [Title], [NoKP], [MobileNo], [PhoneNo], [FaxNo], [Address], [City], [Postcode], [Country], [State], [Email], [UserName], [IseAduan], [IseCukai], [IseKompaun], [IsePembekal], [IseRancang], [IseLandskap], [IseBangunan], [IseKejuruteraan], [IsRancangVerified], [IsLandskapVerified], [IsKejuruteraanVerified], [IsBangunanVerified], [IsTaxVerified], [PembekalNo], [CukaiNo], [VerificationCode])
    VALUES (@UserId, @GenericUserId, @Name, @Title, @NoKP, @MobileNo, @PhoneNo, @FaxNo, @Address, @City, @Postcode, @Country, @State, @Email, @UserName, @IseAduan, @IseCukai, @IseKompaun, @IsePembekal, @IseRancang, @IseLandskap, @IseBangunan, @IseKejuruteraan, @IsRancangVerified, @IsLandskapVerified, @IsKejuruteraanVerified, @IsBangunanVerified, @IsTaxVerified, @PembekalNo, @CukaiNo, @VerificationCode);
    SET @ProfileId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_Profile_Update]
    @ProfileId INT,
    @UserId VARCHAR(50) = NULL,
    @GenericUserId VARCHAR(100) = NULL,
    @Name VARCHAR(200) = NULL,
    @Title VARCHAR(50) = NULL,
    @NoKP VARCHAR(20) = NULL,
    @MobileNo VARCHAR(20) = NULL,
    @PhoneNo VARCHAR(20) = NULL,
    @FaxNo VARCHAR(20) = NULL,
    @Address VARCHAR(500) = NULL,
    @City VARCHAR(50) = NULL,
    @Postcode VARCHAR(10) = NULL,
    @Country VARCHAR(50) = NULL,
    @State VARCHAR(50) = NULL,
    @Email VARCHAR(100) = NULL,
    @UserName VARCHAR(100) = NULL,
    @IseAduan BIT,
    @IseCukai BIT,
    @IseKompaun BIT,
    @IsePembekal BIT,
    @IseRancang BIT,
    @IseLandskap BIT,
    @IseBangunan BIT,
    @IseKejuruteraan BIT,
    @IsRancangVerified BIT,
    @IsLandskapVerified BIT,
    @IsKejuruteraanVerified BIT,
    @IsBangunanVerified BIT,
    @IsTaxVerified BIT,
    @PembekalNo VARCHAR(50) = NULL,
    @CukaiNo VARCHAR(50) = NULL,
    @VerificationCode VARCHAR(100) = NULL
AS
BEGIN
    UPDATE [dbo].[Profile] SET
        [UserId] = @UserId,
        [GenericUserId] = @GenericUserId,
        [Name] = @Name,
        [Title] = @Title,
        [NoKP] = @NoKP,
        [MobileNo] = @MobileNo,
        [PhoneNo] = @PhoneNo,
        [FaxNo] = @FaxNo,
        [Address] = @Address,
        [City] = @City,
        [Postcode] = @Postcode,
        [Country] = @Country,
        [State] = @State,
        [Email] = @Email,
        [UserName] = @UserName,
        [IseAduan] = @IseAduan,
        [IseCukai] = @IseCukai,
        [IseKompaun] = @IseKompaun,
        [IsePembekal] = @IsePembekal,
        [IseRancang] = @IseRancang,
        [IseLandskap] = @IseLandskap,
        [IseBangunan] = @IseBangunan,
        [IseKejuruteraan] = @IseKejuruteraan,
        [IsRancangVerified] = @IsRancangVerified,
        [IsLandskapVerified] = @IsLandskapVerified,
        [IsKejuruteraanVerified] = @IsKejuruteraanVerified,
        [IsBangunanVerified] = @IsBangunanVerified,
        [IsTaxVerified] = @IsTaxVerified,
        [PembekalNo] = @PembekalNo,
        [CukaiNo] = @CukaiNo,
        [VerificationCode] = @VerificationCode
    WHERE [ProfileId] = @ProfileId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_Profile_Delete_By_UserId]
    @UserId VARCHAR(50) = NULL
AS
BEGIN
    DELETE FROM [dbo].[Profile] WHERE [UserId] = @UserId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_Profile_Get_MaxProfileId]
    @ProfileId INT OUTPUT
AS
BEGIN
    SET @ProfileId = (SELECT ISNULL(MAX([ProfileId]), 0) FROM [dbo].[Profile]);
END
GO

CREATE PROCEDURE [dbo].[Sproc_TempUserProfile_AddNew]
    @TempUserProfileId INT OUTPUT,
    @UserId VARCHAR(50) = NULL,
    @GenericUserId VARCHAR(100) = NULL,
    @Name VARCHAR(200) = NULL,
    @Title VARCHAR(50) = NULL,
    @NoKP VARCHAR(20) = NULL,
    @MobileNo VARCHAR(20) = NULL,
    @PhoneNo VARCHAR(20) = NULL,
    @FaxNo VARCHAR(20) = NULL,
    @Address VARCHAR(500) = NULL,
    @City VARCHAR(50) = NULL,
    @Postcode VARCHAR(10) = NULL,
    @Country VARCHAR(50) = NULL,
    @State VARCHAR(50) = NULL,
    @Email VARCHAR(100) = NULL,
    @UserName VARCHAR(100) = NULL,
    @IseAduan BIT,
    @IseCukai BIT,
    @IseKompaun BIT,
    @IsePembekal BIT,
    @IseRancang BIT,
    @IseLandskap BIT,
    @IseBangunan BIT,
    @IseKejuruteraan BIT,
    @IsRancangVerified BIT,
    @IsLandskapVerified BIT,
    @IsKejuruteraanVerified BIT,
    @IsBangunanVerified BIT,
    @IsTaxVerified BIT,
    @PembekalNo VARCHAR(50) = NULL,
    @CukaiNo VARCHAR(50) = NULL,
    @VerificationCode VARCHAR(100) = NULL
AS
BEGIN
    INSERT INTO [dbo].[TempUserProfile] ([UserId], [GenericUserId], [Name], [Title], [NoKP], [MobileNo], [PhoneNo], [FaxNo], [Address], [City], [Postcode], [Country], [State], [Email], [UserName], [IseAduan], [IseCukai], [IseKompaun], [IsePembekal], [IseRancang], [IseLandskap], [IseBangunan], [IseKejuruteraan], [IsRancangVerified], [IsLandskapVerified], [IsKejuruteraanVerified], [IsBangunanVerified], [IsTaxVerified], [PembekalNo], [CukaiNo], [VerificationCode])
    VALUES (@UserId, @GenericUserId, @Name, @Title, @NoKP, @MobileNo, @PhoneNo, @FaxNo, @Address, @City, @Postcode, @Country, @State, @Email, @UserName, @IseAduan, @IseCukai, @IseKompaun, @IsePembekal, @IseRancang, @IseLandskap, @IseBangunan, @IseKejuruteraan, @IsRancangVerified, @IsLandskapVerified, @IsKejuruteraanVerified, @IsBangunanVerified, @IsTaxVerified, @PembekalNo, @CukaiNo, @VerificationCode);
    SET @TempUserProfileId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_ProfileServices_AddNew]
    @ProfileServicesId INT OUTPUT,
    @Title VARCHAR(200) = NULL,
    @GenericUserId VARCHAR(100) = NULL,
    @IsApproved BIT,
    @IsLocked BIT
AS
BEGIN
    INSERT INTO [dbo].[ProfileServices] ([Title], [GenericUserId], [IsApproved], [IsLocked])
    VALUES (@Title, @GenericUserId, @IsApproved, @IsLocked);
    SET @ProfileServicesId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_ProfileServices_Update]
    @ProfileServicesId INT,
    @Title VARCHAR(200) = NULL,
    @GenericUserId VARCHAR(100) = NULL,
    @IsApproved BIT,
    @IsLocked BIT
AS
BEGIN
    UPDATE [dbo].[ProfileServices]
    SET [Title] = @Title, [GenericUserId] = @GenericUserId, [IsApproved] = @IsApproved, [IsLocked] = @IsLocked
    WHERE [ProfileServicesId] = @ProfileServicesId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_ProfileServices_Delete]
    @ProfileServicesId INT
AS
BEGIN
    DELETE FROM [dbo].[ProfileServices] WHERE [ProfileServicesId] = @ProfileServicesId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_EService_AddNew]
    @EServiceId INT OUTPUT,
    @ServiceName VARCHAR(200) = NULL,
    @Description VARCHAR(1000) = NULL,
    @CreatedBy VARCHAR(100) = NULL,
    @ServiceImagePath VARCHAR(500) = NULL,
    @ServiceKey VARCHAR(50) = NULL,
    @IsLocked BIT,
    @RequiredApproval BIT,
    @IsDefaultService BIT,
    @UserName VARCHAR(100) = NULL,
    @Password VARCHAR(100) = NULL,
    @ServicesUrl VARCHAR(500) = NULL
AS
BEGIN
    INSERT INTO [dbo].[EService] ([ServiceName], [Description], [CreatedBy], [ServiceImagePath], [ServiceKey],
        [IsLocked], [RequiredApproval], [IsDefaultService], [UserName], [Password], [ServicesUrl])
    VALUES (@ServiceName, @Description, @CreatedBy, @ServiceImagePath, @ServiceKey,
        @IsLocked, @RequiredApproval, @IsDefaultService, @UserName, @Password, @ServicesUrl);
    SET @EServiceId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_EService_Update]
    @EServiceId INT,
    @ServiceName VARCHAR(200) = NULL,
    @Description VARCHAR(1000) = NULL,
    @CreatedBy VARCHAR(100) = NULL,
    @ServiceImagePath VARCHAR(500) = NULL,
    @ServiceKey VARCHAR(50) = NULL,
    @IsLocked BIT,
    @RequiredApproval BIT,
    @IsDefaultService BIT,
    @UserName VARCHAR(100) = NULL,
    @Password VARCHAR(100) = NULL,
    @ServicesUrl VARCHAR(500) = NULL
AS
BEGIN
    UPDATE [dbo].[EService]
    SET [ServiceName] = @ServiceName, [Description] = @Description, [CreatedBy] = @CreatedBy,
        [ServiceImagePath] = @ServiceImagePath, [ServiceKey] = @ServiceKey, [IsLocked] = @IsLocked,
        [RequiredApproval] = @RequiredApproval, [IsDefaultService] = @IsDefaultService,
        [UserName] = @UserName, [Password] = @Password, [ServicesUrl] = @ServicesUrl
    WHERE [EServiceId] = @EServiceId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_EServices_Delete]
    @EServiceId INT
AS
BEGIN
    DELETE FROM [dbo].[EService] WHERE [EServiceId] = @EServiceId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_ChangeLog_AddNew]
    @ChangeLogId INT OUTPUT,
    @ChangeLogName VARCHAR(100) = NULL,
    @EventId INT,
    @ChangeLogType VARCHAR(20),
    @Message VARCHAR(2000) = NULL,
    @CreatedDate DATETIME,
    @UserId VARCHAR(100) = ''
AS
BEGIN
    INSERT INTO [dbo].[ChangeLog] ([ChangeLogName], [EventId], [ChangeLogType], [Message], [CreatedDate], [UserId])
    VALUES (@ChangeLogName, @EventId, @ChangeLogType, @Message, @CreatedDate, @UserId);
    SET @ChangeLogId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_ChangeLog_Update]
    @ChangeLogId INT,
    @ChangeLogName VARCHAR(100) = NULL,
    @EventId INT,
    @ChangeLogType VARCHAR(20),
    @Message VARCHAR(2000) = NULL,
    @CreatedDate DATETIME,
    @UserId VARCHAR(100) = ''
AS
BEGIN
    UPDATE [dbo].[ChangeLog]
    SET [ChangeLogName] = @ChangeLogName, [EventId] = @EventId, [ChangeLogType] = @ChangeLogType,
        [Message] = @Message, [CreatedDate] = @CreatedDate, [UserId] = @UserId
    WHERE [ChangeLogId] = @ChangeLogId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_ChangeLog_Delete]
    @ChangeLogId INT
AS
BEGIN
    DELETE FROM [dbo].[ChangeLog] WHERE [ChangeLogId] = @ChangeLogId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_TemporaryPassword_AddNew]
    @TemporaryPasswordId INT OUTPUT,
    @UserId VARCHAR(100) = NULL,
    @Password VARCHAR(100) = NULL,
    @Email VARCHAR(100) = NULL,
    @CreatedDate SMALLDATETIME,
    @IsTemporary BIT
AS
BEGIN
    INSERT INTO [dbo].[TemporaryPassword] ([UserId], [Password], [Email], [CreatedDate], [IsTemporary])
    VALUES (@UserId, @Password, @Email, @CreatedDate, @IsTemporary);
    SET @TemporaryPasswordId = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [dbo].[Sproc_TemporaryPassword_Update]
    @TemporaryPasswordId INT,
    @UserId VARCHAR(100) = NULL,
    @Password VARCHAR(100) = NULL,
    @Email VARCHAR(100) = NULL,
    @IsTemporary BIT
AS
BEGIN
    UPDATE [dbo].[TemporaryPassword]
    SET [UserId] = @UserId, [Password] = @Password, [Email] = @Email, [IsTemporary] = @IsTemporary
    WHERE [TemporaryPasswordId] = @TemporaryPasswordId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_TemporaryPassword_Delete]
    @TemporaryPasswordId INT
AS
BEGIN
    DELETE FROM [dbo].[TemporaryPassword] WHERE [TemporaryPasswordId] = @TemporaryPasswordId;
END
GO

CREATE PROCEDURE [dbo].[Sproc_TemporaryGuid_AddNew]
    @TemporaryGuid NVARCHAR(50),
    @GuidUserId NVARCHAR(100) = NULL
AS
BEGIN
    INSERT INTO [dbo].[TemporaryGuid] ([TemporaryGuid], [GuidUserId]) VALUES (@TemporaryGuid, @GuidUserId);
END
GO

CREATE PROCEDURE [dbo].[Sproc_TemporaryGuid_Delete]
    @GuidUserId NVARCHAR(100) = NULL
AS
BEGIN
    DELETE FROM [dbo].[TemporaryGuid] WHERE [GuidUserId] = @GuidUserId;
END
GO
