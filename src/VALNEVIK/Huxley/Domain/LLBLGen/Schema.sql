-- The company file's tables that the report jobs read: one table per entity, one column per field.
-- Enums are INTEGER, dates TEXT as 'yyyy-MM-dd HH:mm:ss', money NUMERIC.

CREATE TABLE CustomList (
    RecordId INTEGER PRIMARY KEY,
    ListType INTEGER NOT NULL,
    ListIndex INTEGER NOT NULL,
    Label TEXT
);

CREATE TABLE CustomListValue (
    RecordId INTEGER PRIMARY KEY,
    CustomListRecordId INTEGER NOT NULL REFERENCES CustomList (RecordId),
    Value TEXT
);

CREATE TABLE CustomField (
    FieldType INTEGER NOT NULL,
    FieldIndex INTEGER NOT NULL,
    Label TEXT
);

CREATE TABLE Card (
    RecordId INTEGER PRIMARY KEY,
    CardType INTEGER NOT NULL,
    CardIdentifier TEXT,
    Name TEXT,
    Name2 TEXT,
    CompanyName TEXT,
    IsIndividual INTEGER NOT NULL,
    Notes TEXT
);

CREATE TABLE CardTag (
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    Tag TEXT
);

CREATE TABLE CardCustomListValue (
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    CustomListValueId INTEGER NOT NULL REFERENCES CustomListValue (RecordId)
);

CREATE TABLE CardCustomField (
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    FieldIndex INTEGER NOT NULL,
    Value TEXT
);

CREATE TABLE CardAddress (
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    Location INTEGER NOT NULL,
    Street TEXT,
    City TEXT,
    State TEXT,
    PostalCode TEXT,
    Country TEXT,
    Phone1 TEXT,
    Phone2 TEXT,
    Phone3 TEXT,
    Fax TEXT,
    Email TEXT,
    WebAddress TEXT,
    ContactName TEXT,
    Salutation TEXT
);

CREATE TABLE UserPreference (
    UserId INTEGER PRIMARY KEY,
    SearchCustomersById INTEGER NOT NULL
);

CREATE TABLE PayrollCategory (
    RecordId INTEGER PRIMARY KEY,
    PayrollCategoryType INTEGER NOT NULL
);

CREATE TABLE EmployeePayrollRegister (
    RecordId INTEGER PRIMARY KEY,
    EmployeeId INTEGER NOT NULL REFERENCES Card (RecordId),
    PayrollCategoryId INTEGER NOT NULL REFERENCES PayrollCategory (RecordId),
    Year INTEGER NOT NULL,
    Month INTEGER NOT NULL,
    Activity NUMERIC NOT NULL,
    Adjustment NUMERIC NOT NULL
);
