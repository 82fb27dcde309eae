-- Schema of the local attendance store (Classes/Comm/SqlCE.cs) at version 1.6.3.0, in SQL Server
-- Compact's SQL. A new, empty Terminal.sdf beside this file is given this schema when it is
-- first opened (stubs/SqlServerCe).
CREATE TABLE OPTIONS ([key] nvarchar(50) NOT NULL PRIMARY KEY, value nvarchar(100) NULL);
INSERT INTO OPTIONS ([key], value) VALUES ('version', '1.6.3.0');
CREATE TABLE Cards (id int IDENTITY(1,1) NOT NULL PRIMARY KEY, sex int NOT NULL, name nvarchar(100) NULL, saldoDate datetime NULL, saldoTime int NOT NULL, saldoType int NOT NULL, doorNo nvarchar(50) NULL, phone nvarchar(50) NULL, extId int NOT NULL, allowed_zone int NULL);
CREATE TABLE Idents (id int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(50) NOT NULL, type int NOT NULL, cardId int NOT NULL);
CREATE TABLE Records (id int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(50) NOT NULL, time datetime NOT NULL, direction int NOT NULL, reason int NOT NULL, device_name nvarchar(30) NULL);
CREATE NONCLUSTERED INDEX [idxExtId] ON [Cards] ([extId] ASC);
CREATE NONCLUSTERED INDEX [idxCardId] ON [Idents] ([cardId] ASC);
CREATE NONCLUSTERED INDEX [idxCodeType] ON [Idents] ([code] ASC, [type] ASC)
