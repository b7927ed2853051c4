-- Provisioning catalogue: DDIs, sender and destination domains, service status and the schema version.
CREATE TABLE Tbl_Provisioning_Version (
    Provisioning_Database_Version nvarchar(50) NOT NULL
);
INSERT INTO Tbl_Provisioning_Version (Provisioning_Database_Version) VALUES ('1.0.0');

CREATE TABLE Tbl_Provisioning_DDI (
    Provisioning_DDI_Number nvarchar(50) NOT NULL PRIMARY KEY,
    Provisioning_DDI_Override_Number nvarchar(50) NULL,
    Provisioning_DDI_Customer_Account nvarchar(255) NULL,
    Provisioning_DDI_Cost_Centre nvarchar(255) NULL,
    Provisioning_DDI_RouteName nvarchar(255) NULL,
    Provisioning_DDI_Route_to_EmailAddress1 nvarchar(255) NULL,
    Provisioning_DDI_Route_to_EmailAddress2 nvarchar(255) NULL,
    Provisioning_DDI_Route_to_EmailAddress3 nvarchar(255) NULL,
    Provisioning_DDI_Route_to_UNC_Path nvarchar(255) NULL,
    Provisioning_DDI_Route_Format_PTB nvarchar(1) NULL
);

CREATE TABLE Tbl_Provisioning_Sender_Domains (
    Provisioning_Sender_Domains_EmailAddress nvarchar(255) NOT NULL PRIMARY KEY,
    Provisioning_Sender_Domains_Customer_Account nvarchar(255) NULL,
    Provisioning_Sender_Domains_CSID nvarchar(50) NULL,
    Provisioning_Sender_Domains_Cost_Centre nvarchar(255) NULL
);

CREATE TABLE Tbl_Provisioning_Sender_Dest (
    Provisioning_Sender_Dest_Domain nvarchar(255) NOT NULL PRIMARY KEY,
    Provisioning_Sender_Dest_Customer_Account nvarchar(255) NULL,
    Provisioning_Sender_Dest_CSID nvarchar(50) NULL,
    Provisioning_Sender_Dest_Cost_Centre nvarchar(255) NULL
);

CREATE TABLE Tbl_Provisioning_Server_Status (
    Provisioning_Server_Name nvarchar(255) NOT NULL,
    Provisioning_Service_Name nvarchar(255) NOT NULL,
    Provisioning_State int NULL,
    Provisioning_Server_LastChecked datetime NULL
);
