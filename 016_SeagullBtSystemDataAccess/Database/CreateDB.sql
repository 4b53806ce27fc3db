-- The system database's schema, for the SQL Server stand-in (MariaDB in MSSQL mode, reached through
-- stubs/SqlServer, which turns IDENTITY(1,1) into AUTO_INCREMENT and drops the dbo schema).
-- Run in blocks split on GO lines, with $(dbname) and $(instanceName) replaced, on an existing database.
-- Types MariaDB lacks are written in its own: uniqueidentifier as char(36), varbinary(max) as longblob,
-- datetime as datetime(3), tinyint as tinyint unsigned.
-- Instance: $(instanceName)
USE [$(dbname)]
GO
CREATE TABLE [dbo].[MessageLog] (
    [MessageEventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ApplicationID] int NULL,
    [CategoryStringID] int NULL,
    [EventDateTime] bigint NULL,
    [EventDaylightSavings] bit NULL,
    [GUID] char(36) NULL,
    [InstanceGUID] char(36) NULL,
    [InstanceId] int NULL,
    [MessageStringID] int NULL,
    [Number] int NULL,
    [ResponseStringID] int NULL,
    [ServerID] int NULL,
    [SeverityStringID] int NULL,
    [TimeZone] int NULL,
    [UTC] bigint NULL
)
GO
CREATE TABLE [dbo].[MessageStrings] (
    [StringId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SecondaryKey] varbinary(900) NULL,
    [Text] nvarchar(4000) NULL
)
GO
CREATE TABLE [dbo].[StringResourceCategories] (
    [CategoryID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[StringResources] (
    [StringID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CategoryID] int NULL,
    [Enumeration] int NULL,
    [ResourceName] nvarchar(255) NULL,
    [String] nvarchar(4000) NULL
)
GO
CREATE TABLE [dbo].[DsScheduledTasks] (
    [TaskID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ErrorMessage] nvarchar(4000) NULL,
    [LastAttemptedTime] datetime(3) NULL,
    [LastAttemptPassed] bit NULL,
    [LastSuccessfulTime] datetime(3) NULL,
    [Name] nvarchar(255) NULL,
    [NextScheduledTime] datetime(3) NULL,
    [PlanID] int NULL,
    [Recurrence] int NULL,
    [ScheduledDayOfWeek] int NULL,
    [ScheduledTimeOfDay] datetime(3) NULL
)
GO
CREATE TABLE [dbo].[BtFormatFileNames] (
    [FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(260) NULL,
    [SecondaryKey] varbinary(900) NULL
)
GO
CREATE TABLE [dbo].[BtFormats] (
    [FormatID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BaseFileNameID] int NULL,
    [BTVersion] int NULL,
    [ChecksumAll] int NULL,
    [ChecksumPageSetup] int NULL,
    [ChecksumPCMActions] int NULL,
    [ChecksumPCMScript] int NULL,
    [ChecksumPrintMethod] int NULL,
    [ChecksumRegionalSettings] int NULL,
    [FileNameID] int NULL,
    [Flags] tinyint unsigned NULL,
    [FormatGUID] char(36) NULL,
    [ModifiedDateTime] datetime(3) NULL,
    [Revision] int NULL
)
GO
CREATE TABLE [dbo].[BtFormatBlobs] (
    [BlobID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Blob] longblob NULL,
    [ChecksumAll] int NULL,
    [FormatGUID] char(36) NULL
)
GO
CREATE TABLE [dbo].[ScSecurityEvents] (
    [SecurityEventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Application] int NULL,
    [DigitalSignatureID] int NULL,
    [EventDateTime] bigint NULL,
    [EventTypeID] int NULL,
    [EventUTC] bigint NULL,
    [LoginOverrideID] int NULL,
    [Permission] int NULL,
    [ServerID] int NULL,
    [UserID] int NULL
)
GO
CREATE TABLE [dbo].[JobStates] (
    [JobStateID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] nvarchar(4) NULL,
    [Description] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[PrinterStatus] (
    [PrinterStatusID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Status] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[BtPrintJobs] (
    [PrintJobID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GUID] char(36) NULL,
    [CurrentJobStatusID] int NULL,
    [CurrentJobStateID] int NULL,
    [ErrorOccurred] bit NULL,
    [CreatedDateTime] datetime(3) NULL,
    [CreatedUTC] datetime(3) NULL,
    [Client] nvarchar(255) NULL,
    [PrinterID] int NULL,
    [Document] nvarchar(4000) NULL,
    [UserID] int NULL,
    [Size] bigint NULL,
    [TotalPages] int NULL,
    [PrintedPages] int NULL,
    [ServerID] int NULL,
    [NumberOfErrors] int NULL,
    [NumberOfWarnings] int NULL
)
GO
CREATE TABLE [dbo].[BtJobStatus] (
    [JobStatusID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrintJobID] int NULL,
    [JobStateID] int NULL,
    [PrinterStatusID] int NULL,
    [ChangeDateTime] bigint NULL,
    [UTC] bigint NULL
)
GO
CREATE TABLE [dbo].[DsDbVersionUpdates] (
    [UpdateID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [VersionID] int NOT NULL
)
GO
INSERT INTO [dbo].[JobStates] ([Code]) VALUES (N'CREA'), (N'SPOO'), (N'STAR'), (N'PAUS'), (N'RESU'), (N'CANC'), (N'SENT'), (N'PRIN'), (N'COMP'), (N'ERRO'), (N'UNKO')
GO
-- The schema version that the data access library checks on every connection.
CREATE PROCEDURE [dbo].[SpGetDBVersion]() SELECT N'15.1.0.0' AS [DBVersion]
GO
-- The history viewer's lookups and what the printer monitor records (part 014's persistent classes).
INSERT INTO [dbo].[StringResourceCategories] ([Name]) VALUES (N'Severity'), (N'Category')
GO
INSERT INTO [dbo].[StringResources] ([CategoryID], [Enumeration], [ResourceName], [String]) VALUES
    (1, 0, N'IDS_ERROR', N'Error'), (1, 1, N'IDS_WARNING', N'Warning'), (1, 2, N'IDS_INFORMATION', N'Information'), (1, 3, N'IDS_VERBOSE', N'Verbose')
GO
CREATE VIEW [dbo].[StringResourcesSeverity] AS
    SELECT r.* FROM [dbo].[StringResources] r JOIN [dbo].[StringResourceCategories] c ON c.[CategoryID] = r.[CategoryID] WHERE c.[Name] = N'Severity'
GO
CREATE VIEW [dbo].[StringResourcesCategory] AS
    SELECT r.* FROM [dbo].[StringResources] r JOIN [dbo].[StringResourceCategories] c ON c.[CategoryID] = r.[CategoryID] WHERE c.[Name] = N'Category'
GO
CREATE TABLE [dbo].[Servers] (
    [ServerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServerDescription] nvarchar(255) NULL,
    [Domain] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[PmPrinters] (
    [PrinterID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrinterDescription] nvarchar(255) NULL,
    [Model] nvarchar(255) NULL,
    [Port] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[PmPrinterEvents] (
    [PrinterEventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EventDateTime] datetime(3) NULL,
    [UTC] datetime(3) NULL,
    [SeverityStringID] int NULL,
    [Text] nvarchar(4000) NULL,
    [CategoryStringID] int NULL,
    [ServerID] int NULL,
    [PrinterID] int NULL,
    [PrintJobID] int NULL
)
GO
CREATE TABLE [dbo].[Users] (
    [UserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[PmInventoryStrings] (
    [StringID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Text] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[PmInventoryEvents] (
    [InventoryEventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EventDateTime] datetime(3) NULL,
    [UTC] datetime(3) NULL,
    [SeverityStringID] int NULL,
    [Text] nvarchar(4000) NULL,
    [ServerID] int NULL,
    [PartNumberID] int NULL,
    [DescriptionID] int NULL,
    [TypeID] int NULL,
    [UserID] int NULL
)
GO
UPDATE [dbo].[JobStates] SET [Description] = CASE [Code] WHEN N'CREA' THEN N'Creating' WHEN N'SPOO' THEN N'Queued'
    WHEN N'STAR' THEN N'Sending' WHEN N'PAUS' THEN N'Paused' WHEN N'RESU' THEN N'Resumed' WHEN N'CANC' THEN N'Cancelled'
    WHEN N'SENT' THEN N'Sent' WHEN N'PRIN' THEN N'Sent (Printing Verified)' WHEN N'COMP' THEN N'Sent' WHEN N'ERRO' THEN N'Error'
    ELSE N'Unknown' END
GO
-- What came of a permission check, for the security events of part 013.
CREATE TABLE [dbo].[ScSecurityEventTypes] (
    [EventTypeID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EventTypeDescription] nvarchar(255) NULL,
    [ResourceName] nvarchar(255) NULL
)
GO
INSERT INTO [dbo].[ScSecurityEventTypes] ([EventTypeDescription], [ResourceName]) VALUES (N'Granted', N'IDS_GRANTED'), (N'Denied', N'IDS_DENIED')
GO
-- What the label engine logs of its print jobs, labels, label objects and messages (part 021's persistent
-- classes): the job's format, printer and settings on BtPrintJobs (label sizes in thousandths of an inch).
ALTER TABLE [dbo].[BtPrintJobs] ADD (
    [FormatPath] nvarchar(260) NULL, [FormatName] nvarchar(260) NULL, [Revision] int NULL,
    [FormatModifiedDateTime] datetime(3) NULL, [SpoolerID] int NULL, [VersionDescription] nvarchar(255) NULL,
    [JobName] nvarchar(255) NULL, [PrinterComment] nvarchar(255) NULL, [CommandLine] nvarchar(4000) NULL,
    [IdenticalCopies] int NULL, [SerializedCopies] int NULL, [TotalLabels] int NULL,
    [LabelWidth] int NULL, [LabelHeight] int NULL, [LabelRows] int NULL, [LabelColumns] int NULL,
    [AllowFormatCaching] bit NULL, [AllowGraphicCaching] bit NULL, [AllowSerialization] bit NULL,
    [AllowStaticGraphics] bit NULL, [AllowStaticObjects] bit NULL, [AllowVariableDataOptimization] bit NULL,
    [WarnWhenUsingTrueTypeFonts] bit NULL, [TrueTypeText] int NULL, [Unsupported1DBarCodes] int NULL,
    [Unsupported2DBarCodes] int NULL, [Lines] int NULL, [Boxes] int NULL, [Ellipses] int NULL,
    [Action] nvarchar(255) NULL, [MediaHandlingItemName] nvarchar(255) NULL, [DataItemType] nvarchar(255) NULL,
    [MediaHandlingIgnoreCase] bit NULL, [MediaHandlingNumberLabels] int NULL, [Occurrence] int NULL,
    [LogPrintJob] bit NULL, [AutoPrintAgain] bit NULL, [EnablePrinterCodeModifier] bit NULL, [PrintToFile] bit NULL,
    [PrintOnBothSides] bit NULL, [PrintToFileFilename] nvarchar(260) NULL, [ShowPrinterCode] bit NULL,
    [EnablePrompting] bit NULL, [RefreshDatabases] bit NULL
)
GO
-- One row a printed side of a label; LabelNumber 0 is a blank page, Blank a label printed empty.
CREATE TABLE [dbo].[BtLabels] (
    [PrintedLabelID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrintJobID] int NOT NULL,
    [Back] bit NOT NULL DEFAULT 0,
    [PageNumber] int NOT NULL,
    [PageLabelNumber] int NOT NULL,
    [LabelNumber] int NOT NULL,
    [Blank] bit NOT NULL DEFAULT 0,
    [Image] longblob NULL
)
GO
CREATE VIEW [dbo].[LabelDetailsView] AS
    SELECT [PrintedLabelID], [PrintJobID], [Back], [PageNumber], [PageLabelNumber], [LabelNumber] AS [JobLabelNumber], [Blank]
    FROM [dbo].[BtLabels]
GO
CREATE TABLE [dbo].[BtObjectNames] (
    [ObjectNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[BtObjectTypes] (
    [TypeID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ObjectTypeDescription] nvarchar(255) NULL
)
GO
INSERT INTO [dbo].[BtObjectTypes] ([ObjectTypeDescription]) VALUES (N'Text'), (N'Barcode'), (N'Picture'), (N'MergeFields')
GO
CREATE TABLE [dbo].[BtLabelObjects] (
    [ObjectID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrintJobID] int NOT NULL,
    [PrintedLabelID] int NOT NULL,
    [PageLabelNumber] int NOT NULL,
    [PrintedPageNumber] int NOT NULL,
    [JobLabelNumber] int NOT NULL,
    [Back] bit NOT NULL DEFAULT 0,
    [ObjectString] nvarchar(4000) NULL,
    [ObjectNameID] int NULL,
    [TypeID] int NULL
)
GO
CREATE TABLE [dbo].[BtMessageTypes] (
    [MessageTypeID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MessageDescription] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[BtMessageResponses] (
    [ResponseID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ResponseDescription] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[BtApplications] (
    [ApplicationID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NULL,
    [Version] nvarchar(255) NULL
)
GO
-- SeverityID is the StringID of the severity's string resource.
CREATE TABLE [dbo].[BtPrintMessages] (
    [MessageEventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrintJobID] int NOT NULL,
    [SeverityID] int NULL,
    [Text] nvarchar(4000) NULL,
    [EventDateTime] datetime(3) NULL,
    [UTC] datetime(3) NULL,
    [Number] int NULL,
    [MessageTypeID] int NULL,
    [ResponseID] int NULL,
    [ApplicationID] int NULL,
    [ServerID] int NULL
)
GO
