-- Tables that FennoRix's SQL reads and writes, with the columns that SQL names.
-- Every table also has the "id" key that the "SET id=id" updates use.
-- Per-customer rows of AD_BASE share one table each and are told apart by cid.
CREATE DATABASE IF NOT EXISTS AD_MEDIA DEFAULT CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS AD_BASE DEFAULT CHARACTER SET utf8mb4;

CREATE TABLE IF NOT EXISTS AD_MEDIA.Media (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  mediaid INT NOT NULL,
  medianame VARCHAR(255),
  createtime DATETIME,
  updatetime DATETIME
);

CREATE TABLE IF NOT EXISTS AD_MEDIA.Channel (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  mediaid INT NOT NULL,
  channelid INT NOT NULL,
  channelname VARCHAR(255),
  channeltypeid INT,
  createtime DATETIME,
  updatetime DATETIME
);

CREATE TABLE IF NOT EXISTS AD_MEDIA.ChannelType (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  channeltpyeid INT NOT NULL,
  channeltypename VARCHAR(255),
  createtime DATETIME,
  updatetime DATETIME
);

CREATE TABLE IF NOT EXISTS AD_BASE.Account (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cid INT NOT NULL,
  accid INT NOT NULL,
  accname VARCHAR(255),
  accpass VARCHAR(255),
  token VARCHAR(255),
  devtoken VARCHAR(255),
  mediaid INT,
  channelid INT,
  clientid VARCHAR(255),
  mccname VARCHAR(255),
  mccpass VARCHAR(255),
  mccclientid VARCHAR(255),
  budget FLOAT,
  balance FLOAT,
  errcode INT,
  errmsg VARCHAR(1024),
  checktime DATETIME,
  quota INT,
  pause INT,
  deleteflag INT,
  createtime DATETIME,
  updatetime DATETIME,
  KEY (cid, accid)
);

CREATE TABLE IF NOT EXISTS AD_BASE.AD2 (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cid INT NOT NULL,
  accid INT NOT NULL,
  src1 VARCHAR(64),
  src2 VARCHAR(64),
  pause INT,
  KEY (cid, accid, src1, src2)
);

CREATE TABLE IF NOT EXISTS AD_BASE.AD3 (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cid INT NOT NULL,
  accid INT NOT NULL,
  uid INT,
  seid VARCHAR(64),
  src1 VARCHAR(64),
  src2 VARCHAR(64),
  src3 VARCHAR(64),
  des1 VARCHAR(255),
  des2 VARCHAR(255),
  des3 VARCHAR(255),
  matchtype INT,
  ukey VARCHAR(64),
  url VARCHAR(1024),
  trackingurl VARCHAR(2048),
  price FLOAT,
  miniprice FLOAT,
  pause INT,
  status INT,
  qs INT,
  tag INT,
  createtime DATETIME,
  updatetime DATETIME,
  KEY (cid, accid, src1, src2),
  KEY (cid, src3)
);

CREATE TABLE IF NOT EXISTS AD_BASE.Idea (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cid INT NOT NULL,
  accid INT NOT NULL,
  uid INT,
  src1 VARCHAR(64),
  src2 VARCHAR(64),
  src3 VARCHAR(64),
  des1 VARCHAR(255),
  des2 VARCHAR(255),
  des3 VARCHAR(255),
  des4 VARCHAR(255),
  des5 VARCHAR(255),
  url VARCHAR(1024),
  trackingurl VARCHAR(2048),
  seid VARCHAR(64),
  ukey VARCHAR(64),
  pause INT,
  status INT,
  tag INT,
  adtype INT,
  imageurl VARCHAR(1024),
  width INT,
  height INT,
  createtime DATETIME,
  updatetime DATETIME,
  KEY (cid, accid, src1, src2)
);
