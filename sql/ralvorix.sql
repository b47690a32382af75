-- Schema of the "ralvorix" database, in its plainest form: the tables and columns that the
-- database tools (004_CompactToServer, 005_DatabaseMaintenance) and the web console
-- (010_GARTATRO) use. An .sdf (SQL Server Compact stand-in: an SQLite file) is made from it with
--   sqlite3 ralvorixdb.sdf < sql/ralvorix.sql

CREATE TABLE TsysConfig (
  Schemaversion int NOT NULL,
  MassEditInfo int NULL
);

CREATE TABLE tsysDBobjects (
  DBobjName nvarchar(250) NOT NULL PRIMARY KEY,
  query ntext NULL
);

CREATE TABLE tblNtlogMessage (
  MessageID INTEGER PRIMARY KEY,
  Message ntext NULL
);

CREATE TABLE tblNtlog (
  EventlogID INTEGER PRIMARY KEY,
  AssetID int NOT NULL,
  MessageID int NOT NULL,
  SourcenameID int NULL,
  Eventcode int NULL,
  Eventtype int NULL,
  TimeGenerated datetime NULL,
  CONSTRAINT FK_tblntlog_tblntlogmessage FOREIGN KEY (MessageID) REFERENCES tblNtlogMessage (MessageID)
);
