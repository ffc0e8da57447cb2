-- The company file's tables that the report jobs read: one table per entity, one column per field.
-- Enums are INTEGER, dates TEXT as 'yyyy-MM-dd HH:mm:ss', money NUMERIC.

CREATE TABLE CustomList (
    RecordId INTEGER PRIMARY KEY,
    ListType INTEGER NOT NULL,
    ListIndex INTEGER NOT NULL,
    Label TEXT
);

CREATE TABLE CustomListValue (
    CustomListRecordId INTEGER NOT NULL REFERENCES CustomList (RecordId),
    Value TEXT
);

CREATE TABLE CustomField (
    FieldType INTEGER NOT NULL,
    FieldIndex INTEGER NOT NULL,
    Label TEXT
);
