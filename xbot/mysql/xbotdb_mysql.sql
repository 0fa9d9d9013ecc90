-- Tables of the MySQL database mode (DatabaseType MySQL), with the columns DbVersionCheck gives
-- the local database. tblCommand, tbl8Ball and tblProxyMods always stay in the local database.
-- Yes/No (BIT) columns are TINYINT(1), and text compares without regard to case, as in Jet.

CREATE TABLE tblAutoResponses (keyword VARCHAR(50), whisper TINYINT(1), message VARCHAR(100), command VARCHAR(8), enabled TINYINT(1));

CREATE TABLE tblBotMail (ToAcctName VARCHAR(50), ToUserId INT, FromAcctName VARCHAR(50), SendDate DATETIME, Subject VARCHAR(50), Message VARCHAR(255), Unread TINYINT(1), INDEX newbotmailidx (ToUserId));

CREATE TABLE tblPriv (PrivLevel INT PRIMARY KEY, PrivDescription VARCHAR(30), PrivJoinMsg VARCHAR(100), Whisper TINYINT(1), INDEX newprividx (PrivDescription));

CREATE TABLE tblReport (ReportId INT AUTO_INCREMENT, ReportedAccount VARCHAR(50), ReportingAccount VARCHAR(50), Reason VARCHAR(100), ReportDate DATETIME, UNIQUE INDEX newreportidx (ReportId));

CREATE TABLE tblStrike (StrikeNumber INT PRIMARY KEY, StrikeLength INT);

CREATE TABLE tblUnban (AccountName VARCHAR(50) PRIMARY KEY);

CREATE TABLE tblUsers (id INT AUTO_INCREMENT PRIMARY KEY, userid INT, accountname VARCHAR(50), priv INT, status VARCHAR(20), statusdate DATETIME, statusreason VARCHAR(50), strikestate TINYINT(1), lastseen DATETIME, INDEX newuserididx (userid), UNIQUE INDEX newacctnameidx (accountname), INDEX newprividx (priv), INDEX newstatusidx (status));

CREATE TABLE tblPermittedTags (keyword VARCHAR(50), whisper TINYINT(1), message VARCHAR(100), command VARCHAR(8), enabled TINYINT(1));

CREATE TABLE tblRestrictedTags (keyword VARCHAR(50), whisper TINYINT(1), message VARCHAR(100), command VARCHAR(8), enabled TINYINT(1));
