-- The company file's tables that the reports read: one table per entity, one column per field.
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
    Notes TEXT,
    TermsPaymentType INTEGER,
    DiscountForEarlyPayment REAL NOT NULL DEFAULT 0,
    NumberOfDaysForDiscount INTEGER NOT NULL DEFAULT 0,
    NumberOfDaysForBalanceDue INTEGER NOT NULL DEFAULT 0,
    VolumeDiscount REAL NOT NULL DEFAULT 0,
    TaxIdNumber TEXT,
    SupplierSince TEXT,
    AverageDaysToPay INTEGER NOT NULL DEFAULT 0,
    HighestBillAmount NUMERIC NOT NULL DEFAULT 0,
    HighestPayablesBalance NUMERIC NOT NULL DEFAULT 0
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

CREATE TABLE AccountingProperty (
    CurrentFiscalYear INTEGER NOT NULL,
    LastFiscalMonth INTEGER NOT NULL,
    ConversionDate TEXT
);

CREATE TABLE Account (
    RecordId INTEGER PRIMARY KEY,
    AccountIdentifier TEXT,
    AccountName TEXT,
    AcctType INTEGER NOT NULL,
    IsHeader INTEGER NOT NULL DEFAULT 0,
    ParentAccountId INTEGER REFERENCES Account (RecordId)
);

CREATE TABLE Job (
    RecordId INTEGER PRIMARY KEY,
    Identifier TEXT,
    Name TEXT,
    Description TEXT,
    Contact TEXT,
    Manager TEXT,
    PercentCompleted REAL NOT NULL DEFAULT 0,
    StartDate TEXT,
    FinishDate TEXT,
    IsTrackingReimbursements INTEGER NOT NULL DEFAULT 0,
    IsHeader INTEGER NOT NULL DEFAULT 0,
    IsVisible INTEGER NOT NULL DEFAULT 1,
    ParentJobId INTEGER REFERENCES Job (RecordId),
    LinkedCustomerId INTEGER REFERENCES Card (RecordId)
);

CREATE TABLE Currency (
    RecordId INTEGER PRIMARY KEY,
    Code TEXT NOT NULL,
    Description TEXT,
    IsLocal INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Item (
    RecordId INTEGER PRIMARY KEY,
    ItemNumber TEXT,
    ItemName TEXT,
    ItemDescription TEXT,
    QuantityOnHand NUMERIC NOT NULL DEFAULT 0,
    ValueOnHand NUMERIC NOT NULL DEFAULT 0,
    IsActive INTEGER NOT NULL DEFAULT 1,
    IncomeAccountId INTEGER REFERENCES Account (RecordId),
    AssetAccountId INTEGER REFERENCES Account (RecordId),
    CostOfSalesAccountId INTEGER REFERENCES Account (RecordId),
    ExpenseAccountId INTEGER REFERENCES Account (RecordId),
    IsInactive INTEGER GENERATED ALWAYS AS (NOT IsActive) VIRTUAL
);

CREATE TABLE ItemRegister (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    Year INTEGER NOT NULL,
    Month INTEGER NOT NULL,
    SoldAmount NUMERIC,
    CostOfSales NUMERIC,
    SoldUnits NUMERIC,
    PurchaseAmount NUMERIC,
    PurchaseUnits NUMERIC
);

CREATE TABLE InventoryCustomListValue (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    CustomListValueId INTEGER NOT NULL REFERENCES CustomListValue (RecordId)
);

CREATE TABLE ItemCustomField (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    FieldIndex INTEGER NOT NULL,
    Value TEXT
);

CREATE TABLE BusinessEvent (
    RecordId INTEGER PRIMARY KEY,
    Type INTEGER NOT NULL,
    CardId INTEGER REFERENCES Card (RecordId),
    AccountId INTEGER REFERENCES Account (RecordId),
    DateOccurred TEXT,
    Description TEXT,
    Memo TEXT,
    ReferenceForCard TEXT,
    CachedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedTaxAmount NUMERIC NOT NULL DEFAULT 0,
    IsHistorical INTEGER NOT NULL DEFAULT 0,
    IsSystem INTEGER NOT NULL DEFAULT 0,
    Address TEXT,
    DisplayPayee INTEGER NOT NULL DEFAULT 0,
    AppliedAmount NUMERIC NOT NULL DEFAULT 0,
    AllocatedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedAmountForeign NUMERIC,
    CachedTaxAmountForeign NUMERIC,
    AppliedAmountForeign NUMERIC,
    AllocatedAmountForeign NUMERIC,
    ForeignCurrencyId INTEGER REFERENCES Currency (RecordId),
    TermsPaymentType INTEGER,
    NumberOfDaysForBalanceDue INTEGER NOT NULL DEFAULT 0,
    SalesPersonId INTEGER REFERENCES Card (RecordId),
    DocumentType INTEGER,
    PromisedDate TEXT,
    Uid TEXT,
    Comment TEXT,
    CategoryId INTEGER,
    PurchaseOrderId INTEGER REFERENCES PurchaseOrder (RecordId),
    PurchaseOrigin INTEGER,
    ShippingMethodId INTEGER,
    TermsId INTEGER
);

CREATE TABLE BusinessEventLine (
    RecordId INTEGER PRIMARY KEY,
    BusinessEventId INTEGER NOT NULL REFERENCES BusinessEvent (RecordId),
    Type INTEGER,
    Amount NUMERIC NOT NULL,
    AmountForeign NUMERIC,
    AppliedEventId INTEGER REFERENCES BusinessEvent (RecordId),
    ItemId INTEGER REFERENCES Item (RecordId),
    AccountId INTEGER REFERENCES Account (RecordId),
    UnitCount NUMERIC,
    UnitCost NUMERIC,
    Description TEXT,
    LocationId INTEGER,
    UnitAmount NUMERIC,
    UnitAmountInclusive NUMERIC,
    UnitAmountInclusiveForeign NUMERIC,
    PercentDiscount NUMERIC,
    TaxCodeId INTEGER REFERENCES TaxCode (RecordId),
    PurchaseOrderId INTEGER REFERENCES PurchaseOrder (RecordId),
    JobId INTEGER REFERENCES Job (RecordId),
    PurchaseOrderItemLineId INTEGER REFERENCES PurchaseOrderLine (RecordId),
    TaxTransactionId INTEGER REFERENCES TaxTransaction (RecordId)
);

CREATE TABLE JournalTransaction (
    RecordId INTEGER PRIMARY KEY,
    BusinessEventId INTEGER NOT NULL REFERENCES BusinessEvent (RecordId),
    DateOccurred TEXT NOT NULL,
    DatePosted TEXT,
    JournalType INTEGER NOT NULL,
    UserId INTEGER,
    Is13Period INTEGER NOT NULL DEFAULT 0,
    Memo TEXT
);

CREATE TABLE JournalLine (
    RecordId INTEGER PRIMARY KEY,
    JournalTransactionId INTEGER NOT NULL REFERENCES JournalTransaction (RecordId),
    AccountRecordId INTEGER NOT NULL REFERENCES Account (RecordId),
    JobId INTEGER REFERENCES Job (RecordId),
    IsCredit INTEGER NOT NULL,
    Amount NUMERIC NOT NULL,
    Memo TEXT
);

CREATE TABLE Category (
    RecordId INTEGER PRIMARY KEY,
    Number TEXT,
    Name TEXT,
    Description TEXT
);

CREATE TABLE AccountRegister (
    AccountId INTEGER NOT NULL REFERENCES Account (RecordId),
    Year INTEGER NOT NULL,
    Month INTEGER NOT NULL,
    Balance NUMERIC NOT NULL,
    Balance13Period NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE CompanyDefaultAccount (
    AccountIndex INTEGER NOT NULL,
    AccountRecordId INTEGER NOT NULL REFERENCES Account (RecordId)
);

CREATE TABLE JobAccountHistory (
    JobId INTEGER NOT NULL REFERENCES Job (RecordId),
    AccountId INTEGER NOT NULL REFERENCES Account (RecordId),
    Year INTEGER NOT NULL,
    Month INTEGER NOT NULL,
    Balance NUMERIC NOT NULL,
    Balance13Period NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE SaleOrder (
    RecordId INTEGER PRIMARY KEY,
    DocumentType INTEGER NOT NULL,
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    SalesPersonId INTEGER REFERENCES Card (RecordId),
    DateOccurred TEXT NOT NULL,
    Description TEXT,
    ReferenceForCard TEXT,
    PromisedDate TEXT,
    CachedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedTaxAmount NUMERIC NOT NULL DEFAULT 0,
    AppliedAmount NUMERIC NOT NULL DEFAULT 0,
    AllocatedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedAmountForeign NUMERIC,
    CachedTaxAmountForeign NUMERIC,
    AppliedAmountForeign NUMERIC,
    AllocatedAmountForeign NUMERIC,
    ForeignCurrencyId INTEGER REFERENCES Currency (RecordId),
    TermsPaymentType INTEGER,
    NumberOfDaysForBalanceDue INTEGER NOT NULL DEFAULT 0,
    Uid TEXT
);

CREATE TABLE SaleOrderLine (
    RecordId INTEGER PRIMARY KEY,
    SaleOrderId INTEGER NOT NULL REFERENCES SaleOrder (RecordId),
    ItemId INTEGER REFERENCES Item (RecordId),
    UnitCount NUMERIC,
    Amount NUMERIC NOT NULL,
    Description TEXT,
    LocationId INTEGER,
    Type INTEGER,
    TaxCodeId INTEGER REFERENCES TaxCode (RecordId),
    TaxAmount NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE SaleQuote (
    RecordId INTEGER PRIMARY KEY,
    DocumentType INTEGER NOT NULL,
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    SalesPersonId INTEGER REFERENCES Card (RecordId),
    DateOccurred TEXT NOT NULL,
    Description TEXT,
    ReferenceForCard TEXT,
    PromisedDate TEXT,
    CachedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedTaxAmount NUMERIC NOT NULL DEFAULT 0,
    AppliedAmount NUMERIC NOT NULL DEFAULT 0,
    AllocatedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedAmountForeign NUMERIC,
    CachedTaxAmountForeign NUMERIC,
    AppliedAmountForeign NUMERIC,
    AllocatedAmountForeign NUMERIC,
    ForeignCurrencyId INTEGER REFERENCES Currency (RecordId),
    TermsPaymentType INTEGER,
    NumberOfDaysForBalanceDue INTEGER NOT NULL DEFAULT 0,
    Uid TEXT
);

CREATE TABLE SaleQuoteLine (
    RecordId INTEGER PRIMARY KEY,
    SaleQuoteId INTEGER NOT NULL REFERENCES SaleQuote (RecordId),
    ItemId INTEGER REFERENCES Item (RecordId),
    UnitCount NUMERIC,
    Amount NUMERIC NOT NULL,
    Description TEXT,
    LocationId INTEGER,
    Type INTEGER,
    TaxCodeId INTEGER REFERENCES TaxCode (RecordId),
    TaxAmount NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE TaxCode (
    RecordId INTEGER PRIMARY KEY,
    Code TEXT NOT NULL,
    Description TEXT,
    Rate REAL NOT NULL DEFAULT 0,
    TaxCodeType INTEGER NOT NULL DEFAULT 0,
    Threshold NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE TaxTransactionComponent (
    RecordId INTEGER PRIMARY KEY,
    BusinessEventLineId INTEGER NOT NULL REFERENCES BusinessEventLine (RecordId),
    TaxCodeId INTEGER NOT NULL REFERENCES TaxCode (RecordId),
    Type INTEGER NOT NULL,
    Amount NUMERIC NOT NULL,
    AmountForeign NUMERIC
);

CREATE TABLE Company (
    CompanyName TEXT,
    Address TEXT,
    ABN TEXT,
    ACN TEXT,
    ABNBranch TEXT,
    Email TEXT,
    FaxNumber TEXT,
    PhoneNumber TEXT,
    PayeeNumber TEXT,
    SalesTaxNO TEXT
);

CREATE TABLE Licence (
    ComplianceRegion INTEGER NOT NULL,
    ProductCode INTEGER NOT NULL DEFAULT 0,
    DataFileGuid TEXT
);

CREATE TABLE BaslinkOption (
    GstreportingFreq INTEGER NOT NULL
);

CREATE TABLE NzgstreturnOption (
    ReportingFrequency INTEGER NOT NULL
);

CREATE TABLE PurchaseOrder (
    RecordId INTEGER PRIMARY KEY,
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    DateOccurred TEXT NOT NULL,
    Description TEXT,
    ReferenceForCard TEXT,
    CategoryId INTEGER,
    CachedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedTaxAmount NUMERIC NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0,
    PromisedDate TEXT,
    ShippingMethodId INTEGER,
    Memo TEXT,
    Comment TEXT,
    Address TEXT,
    AllocatedAmount NUMERIC NOT NULL DEFAULT 0,
    TermsId INTEGER,
    TermsPaymentType INTEGER
);

CREATE TABLE PurchaseOrderLine (
    RecordId INTEGER PRIMARY KEY,
    PurchaseOrderId INTEGER NOT NULL REFERENCES PurchaseOrder (RecordId),
    LocationId INTEGER REFERENCES Location (RecordId),
    ItemId INTEGER REFERENCES Item (RecordId),
    Description TEXT,
    Amount NUMERIC NOT NULL DEFAULT 0,
    UnitCount NUMERIC,
    UnitAmount NUMERIC,
    UnitAmountInclusive NUMERIC,
    PercentDiscount NUMERIC,
    JobId INTEGER REFERENCES Job (RecordId),
    TaxTransactionId INTEGER REFERENCES TaxTransaction (RecordId)
);

CREATE TABLE PurchaseQuote (
    RecordId INTEGER PRIMARY KEY,
    CardId INTEGER NOT NULL REFERENCES Card (RecordId),
    DateOccurred TEXT NOT NULL,
    Description TEXT,
    ReferenceForCard TEXT,
    CategoryId INTEGER,
    CachedAmount NUMERIC NOT NULL DEFAULT 0,
    CachedTaxAmount NUMERIC NOT NULL DEFAULT 0,
    PromisedDate TEXT,
    ShippingMethodId INTEGER,
    Memo TEXT,
    Comment TEXT,
    Address TEXT,
    TermsId INTEGER
);

CREATE TABLE PurchaseQuoteLine (
    RecordId INTEGER PRIMARY KEY,
    PurchaseQuoteId INTEGER NOT NULL REFERENCES PurchaseQuote (RecordId),
    ItemId INTEGER REFERENCES Item (RecordId),
    Description TEXT,
    Amount NUMERIC NOT NULL DEFAULT 0,
    UnitCount NUMERIC,
    UnitAmount NUMERIC,
    UnitAmountInclusive NUMERIC,
    PercentDiscount NUMERIC,
    JobId INTEGER REFERENCES Job (RecordId),
    TaxTransactionId INTEGER REFERENCES TaxTransaction (RecordId)
);

CREATE TABLE Location (
    RecordId INTEGER PRIMARY KEY,
    Identifier TEXT,
    Name TEXT,
    IsVisible INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE AutoBuildComponent (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    ComponentItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    Quantity NUMERIC NOT NULL
);

CREATE TABLE ItemLocation (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    LocationId INTEGER NOT NULL REFERENCES Location (RecordId),
    QuantityOnHand NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE TaxTransaction (
    RecordId INTEGER PRIMARY KEY,
    TaxCodeId INTEGER NOT NULL REFERENCES TaxCode (RecordId)
);

CREATE TABLE PurchasedItem (
    RecordId INTEGER PRIMARY KEY REFERENCES Item (RecordId),
    SupplierId INTEGER REFERENCES Card (RecordId),
    LastPurchasedPrice NUMERIC,
    NumberItemsPerBuyingUnit NUMERIC,
    BuyingUnitOfMeasure TEXT,
    StandardCost NUMERIC,
    BuyTaxCodeId INTEGER REFERENCES TaxCode (RecordId),
    ReorderQuantity NUMERIC NOT NULL DEFAULT 0,
    RestockingLevel NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE InventoriedItem (
    RecordId INTEGER PRIMARY KEY REFERENCES Item (RecordId),
    ItemId INTEGER GENERATED ALWAYS AS (RecordId) VIRTUAL,
    LastPrice NUMERIC,
    CurrentValueOnHandForPurchases NUMERIC NOT NULL DEFAULT 0,
    AutoBuildQuantity NUMERIC NOT NULL DEFAULT 1
);

CREATE TABLE SoldItem (
    RecordId INTEGER PRIMARY KEY REFERENCES Item (RecordId),
    NumberItemsPerSellingUnit NUMERIC,
    SellingUnitOfMeasure TEXT,
    BaseSellingPrice NUMERIC,
    SellTaxCodeId INTEGER REFERENCES TaxCode (RecordId)
);

CREATE TABLE InventoryPool (
    ItemId INTEGER NOT NULL REFERENCES Item (RecordId),
    Quantity NUMERIC NOT NULL,
    Type INTEGER NOT NULL,
    ActualCost NUMERIC,
    LocationId INTEGER REFERENCES Location (RecordId)
);

CREATE TABLE TaxCodePaidAccount (
    TaxCodeRecordId INTEGER NOT NULL REFERENCES TaxCode (RecordId),
    AccountRecordId INTEGER NOT NULL REFERENCES Account (RecordId)
);

CREATE TABLE TaxCodeCollectedAccount (
    TaxCodeRecordId INTEGER NOT NULL REFERENCES TaxCode (RecordId),
    AccountRecordId INTEGER NOT NULL REFERENCES Account (RecordId)
);

CREATE TABLE ConsolidatedTaxCode (
    TaxCodeOwnerRecordId INTEGER NOT NULL REFERENCES TaxCode (RecordId),
    TaxCodeElementRecordId INTEGER REFERENCES TaxCode (RecordId)
);
