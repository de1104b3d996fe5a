-- MariaDB schema for the stored procedures CPService calls. Safe to load again: tables and rows stay.
CREATE TABLE IF NOT EXISTS contact_us (
  id INT AUTO_INCREMENT PRIMARY KEY,
  projectid INT NOT NULL,
  title VARCHAR(255),
  description TEXT
);
CREATE TABLE IF NOT EXISTS construction_status (
  id INT AUTO_INCREMENT PRIMARY KEY,
  projectid INT NOT NULL,
  title VARCHAR(255),
  description TEXT,
  image VARCHAR(255),
  month VARCHAR(20),
  year VARCHAR(20)
);
CREATE TABLE IF NOT EXISTS empanelment (
  EmplID INT AUTO_INCREMENT PRIMARY KEY,
  company VARCHAR(255), entitytype VARCHAR(255), name VARCHAR(255), mobile VARCHAR(50),
  email VARCHAR(255), commaddress VARCHAR(500), regaddress VARCHAR(500), panno VARCHAR(50),
  pancerti VARCHAR(255), password VARCHAR(255),
  Billing_City VARCHAR(255), Billing_Zip VARCHAR(20), Billing_Street VARCHAR(500),
  Billing_State VARCHAR(255), Billing_Country VARCHAR(255),
  Registered_City VARCHAR(255), Registered_Zip VARCHAR(20), Registered_Street VARCHAR(500),
  Registered_State VARCHAR(255), Registered_Country VARCHAR(255),
  Communication_City VARCHAR(255), Communication_Zip VARCHAR(20), Communication_Street VARCHAR(500),
  Communication_State VARCHAR(255), Communication_Country VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS empl_rera_docs (
  id INT AUTO_INCREMENT PRIMARY KEY,
  EmplID INT NOT NULL,
  state VARCHAR(255), rerano VARCHAR(255), reracerti VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS empl_gst_docs (
  id INT AUTO_INCREMENT PRIMARY KEY,
  EmplID INT NOT NULL,
  state VARCHAR(255), gstno VARCHAR(255), gstcerti VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS countries (
  CountryId INT AUTO_INCREMENT PRIMARY KEY,
  Country VARCHAR(255) NOT NULL
);
CREATE TABLE IF NOT EXISTS states (
  StateId INT AUTO_INCREMENT PRIMARY KEY,
  CountryId INT NOT NULL,
  Statename VARCHAR(255) NOT NULL
);
CREATE TABLE IF NOT EXISTS cities (
  CityId INT AUTO_INCREMENT PRIMARY KEY,
  StateId INT NOT NULL,
  City VARCHAR(255) NOT NULL
);

DELIMITER //
CREATE OR REPLACE PROCEDURE SP_GetContactUs(projectid VARCHAR(50))
BEGIN
  SELECT c.id, c.title, c.description FROM contact_us c WHERE c.projectid = projectid ORDER BY c.id;
END//

CREATE OR REPLACE PROCEDURE SP_GetConstructionStatus(projectid VARCHAR(50), year VARCHAR(20), month VARCHAR(20))
BEGIN
  SELECT s.projectid, s.title, s.description, s.image, s.month, s.year FROM construction_status s
  WHERE s.projectid = projectid AND s.year = year AND s.month = month ORDER BY s.id;
END//

CREATE OR REPLACE PROCEDURE SP_GetConstructionYear()
BEGIN
  SELECT DISTINCT s.year FROM construction_status s ORDER BY s.year;
END//

CREATE OR REPLACE PROCEDURE SP_InsertEmplDetails(company VARCHAR(255), entitytype VARCHAR(255), name VARCHAR(255),
  mobile VARCHAR(50), email VARCHAR(255), commaddress VARCHAR(500), regaddress VARCHAR(500), panno VARCHAR(50),
  pancerti VARCHAR(255), Billing_City VARCHAR(255), Billing_Zip VARCHAR(20), Billing_Street VARCHAR(500),
  Billing_State VARCHAR(255), Billing_Country VARCHAR(255), Registered_City VARCHAR(255), Registered_Zip VARCHAR(20),
  Registered_Street VARCHAR(500), Registered_State VARCHAR(255), Registered_Country VARCHAR(255),
  Communication_City VARCHAR(255), Communication_Zip VARCHAR(20), Communication_Street VARCHAR(500),
  Communication_State VARCHAR(255), Communication_Country VARCHAR(255))
BEGIN
  INSERT INTO empanelment (company, entitytype, name, mobile, email, commaddress, regaddress, panno, pancerti,
    Billing_City, Billing_Zip, Billing_Street, Billing_State, Billing_Country,
    Registered_City, Registered_Zip, Registered_Street, Registered_State, Registered_Country,
    Communication_City, Communication_Zip, Communication_Street, Communication_State, Communication_Country)
  VALUES (company, entitytype, name, mobile, email, commaddress, regaddress, panno, pancerti,
    Billing_City, Billing_Zip, Billing_Street, Billing_State, Billing_Country,
    Registered_City, Registered_Zip, Registered_Street, Registered_State, Registered_Country,
    Communication_City, Communication_Zip, Communication_Street, Communication_State, Communication_Country);
  SELECT LAST_INSERT_ID() AS EmplID;
END//

CREATE OR REPLACE PROCEDURE SP_InsertEmplReraDocs(EmplID VARCHAR(50), state VARCHAR(255), rerano VARCHAR(255), reracerti VARCHAR(255))
BEGIN
  INSERT INTO empl_rera_docs (EmplID, state, rerano, reracerti) VALUES (EmplID, state, rerano, reracerti);
END//

CREATE OR REPLACE PROCEDURE SP_InsertEmplGstDocs(EmplID VARCHAR(50), state VARCHAR(255), gstno VARCHAR(255), gstcerti VARCHAR(255))
BEGIN
  INSERT INTO empl_gst_docs (EmplID, state, gstno, gstcerti) VALUES (EmplID, state, gstno, gstcerti);
END//

CREATE OR REPLACE PROCEDURE SP_GetEmplDetails(Email VARCHAR(255))
BEGIN
  SELECT e.email AS Email, e.name AS Name, e.password FROM empanelment e WHERE e.email = Email;
END//

CREATE OR REPLACE PROCEDURE SP_getpassword(userid VARCHAR(255))
BEGIN
  SELECT e.password FROM empanelment e WHERE e.email = userid;
END//

CREATE OR REPLACE PROCEDURE SP_UpdatePassword(userid VARCHAR(255), password VARCHAR(255))
BEGIN
  UPDATE empanelment e SET e.password = password WHERE e.email = userid;
  SELECT IF(EXISTS(SELECT 1 FROM empanelment e WHERE e.email = userid), 'success', 'fail') AS `@outStatus`;
END//

CREATE OR REPLACE PROCEDURE SP_CountryList()
BEGIN
  SELECT c.CountryId, c.Country FROM countries c ORDER BY c.Country;
END//

CREATE OR REPLACE PROCEDURE SP_StateInfoList(Country VARCHAR(50))
BEGIN
  SELECT s.StateId, s.Statename AS State FROM states s WHERE s.CountryId = Country ORDER BY s.Statename;
END//

CREATE OR REPLACE PROCEDURE SP_CityList(State VARCHAR(50))
BEGIN
  SELECT c.CityId, c.City FROM cities c WHERE c.StateId = State ORDER BY c.City;
END//

CREATE OR REPLACE PROCEDURE SP_StateList()
BEGIN
  SELECT s.StateId, s.Statename FROM states s ORDER BY s.Statename;
END//
DELIMITER ;
