-- The supplier master file. The lookup tables belong to other parts of the system and ship empty.
CREATE TABLE Users (Id INTEGER PRIMARY KEY, UserName TEXT NOT NULL UNIQUE, Password TEXT NOT NULL, FullName TEXT NOT NULL);
-- One row a user and module (SysModuleNameEnum); the flags in the order of SessionUtil.UserValidate.
CREATE TABLE UserRights (UserId INTEGER NOT NULL REFERENCES Users (Id), ModuleId INTEGER NOT NULL,
    AllowSelect INTEGER NOT NULL, AllowInsert INTEGER NOT NULL, AllowUpdate INTEGER NOT NULL, AllowDelete INTEGER NOT NULL,
    AllowPrint INTEGER NOT NULL, AllowApproved INTEGER NOT NULL, AllowChecked INTEGER NOT NULL, AllowNoted INTEGER NOT NULL,
    AllowPrepared INTEGER NOT NULL, AllowReceived INTEGER NOT NULL, PRIMARY KEY (UserId, ModuleId));
CREATE TABLE TypeOfIndustry (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE SupplierCategory (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE SupplierCategoryDetail (Id INTEGER PRIMARY KEY, SupplierCategoryId INTEGER NOT NULL REFERENCES SupplierCategory (Id),
    CriteriaName TEXT NOT NULL, CriteriaPercent INTEGER NOT NULL);
CREATE TABLE AtcCode (Id INTEGER PRIMARY KEY, Code TEXT NOT NULL, Percentage NUMERIC NOT NULL);
CREATE TABLE BankBranch (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE PaymentType (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE Supplier (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL, Address TEXT, Tin TEXT, ContactNo TEXT, SalesPerson TEXT,
    VatRegistered INTEGER, VatRate NUMERIC, WithholdingTax NUMERIC, BusinessStyle TEXT, Post INTEGER, UserId INTEGER,
    UserFullName TEXT, Email TEXT, TermsAndConditions TEXT, FaxNo TEXT, AtcCodeId INTEGER, TypeOfIndustryId INTEGER,
    BankId INTEGER, AccountNo TEXT, PayableTo TEXT, PaymentTerms INTEGER, PaymentType INTEGER, CheckIfIndividual INTEGER,
    IndiFirstname TEXT, IndiLastname TEXT, IndiMiddlename TEXT);
CREATE TABLE SupplierAddressesDetail (Id INTEGER PRIMARY KEY, SupplierId INTEGER NOT NULL REFERENCES Supplier (Id) ON DELETE CASCADE,
    LotNo TEXT, Street TEXT, Subdivision TEXT, Barangay TEXT, City TEXT, Province TEXT, ZipCode TEXT, Country TEXT,
    ContactAddress TEXT, Email TEXT, IsDefault INTEGER);
CREATE TABLE SupplierAccreditation (Id INTEGER PRIMARY KEY, SupplierId INTEGER NOT NULL REFERENCES Supplier (Id) ON DELETE CASCADE,
    Date TEXT, Material TEXT, SupplierCategoryId INTEGER, Status TEXT, PreparedById INTEGER, CheckedById INTEGER,
    ApprovedById INTEGER, Remarks TEXT);
CREATE TABLE SupplierAccreditationDetail (Id INTEGER PRIMARY KEY, SupplierId INTEGER NOT NULL REFERENCES Supplier (Id) ON DELETE CASCADE,
    SupplierCategoryDetailId INTEGER NOT NULL REFERENCES SupplierCategoryDetail (Id), Rate INTEGER, Disable INTEGER NOT NULL DEFAULT 0);
INSERT INTO Users VALUES (1, 'admin', 'admin', 'Administrator');
INSERT INTO UserRights VALUES (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
