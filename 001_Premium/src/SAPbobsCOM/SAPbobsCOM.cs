namespace SAPbobsCOM {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>This enumeration is used to determine a data type of a data member.</summary>
    [Guid("D4CEAC7F-8997-4B65-BD02-0EB424C424F4")]
    public enum BoFieldTypes {
        /// <summary>
        /// The numeric values are what the DI API receives, so keep them as they are and do not
        /// reorder or renumber the members.
        /// </summary>
        db_Alpha = 0,

        db_Memo = 1,

        db_Numeric = 2,

        db_Date = 3,

        db_Float = 4,
    }

    /// <summary>This enumeration contains a list of user table options.</summary>
    [Guid("AA60CB2F-8722-4526-AC12-9C1B28949400")]
    public enum BoUTBTableType {
        /// <summary>
        /// Values 0 to 4 are contiguous, and bott_NoObjectAutoIncrement is 5. Code that checks
        /// ranges or casts from an int must include 5.
        /// </summary>
        bott_NoObject = 0,

        bott_MasterData = 1,

        bott_MasterDataLines = 2,

        bott_Document = 3,

        bott_DocumentLines = 4,

        bott_NoObjectAutoIncrement = 5,
    }

    /// <summary>This enumerator is used to determine whether to commit or roll back a transaction.</summary>
    [Guid("03CD9D32-EB3B-4BB3-B28D-195AD0B032E9")]
    public enum BoWfTransOpt {
        /// <summary>
        /// Commit is 0, so default(BoWfTransOpt) and an uninitialised field both mean commit, not
        /// roll back. Pass the option explicitly.
        /// </summary>
        wf_RollBack = 1,

        wf_Commit = 0,
    }

    /// <summary>This enumeration is used to determine whether a property value is true or false.</summary>
    [Guid("2BB4DFED-2B33-5CE2-F4A8-A4335A82E224")]
    public enum BoYesNoEnum {
        /// <summary>A property value is no.</summary>
        tNO = 0,

        /// <summary>A property value is yes.</summary>
        tYES = 1,
    }

    /// <summary>This enumerator is used to determine an element as a generic service
    /// data interface. See BoGenericServiceDataInterface.</summary>
    [Guid("3B61D6C1-5943-486C-8116-435F2544D465")]
    public enum GeneralServiceDataInterfaces {
        /// <summary>A generic data collection element.</summary>
        gsGeneralDataCollection = 0,

        /// <summary>A generic data element.</summary>
        gsGeneralData = 1,

        /// <summary>A generic data collection parameter.</summary>
        gsGeneralCollectionParams = 2,

        /// <summary>A generic data parameter.</summary>
        gsGeneralDataParams = 3,

        /// <summary>
        /// Numbering is contiguous from 0, and gsInvokeParams is the last value at 4.
        /// </summary>
        gsInvokeParams = 4,
    }

    /// <summary>This enumeration is used to determine the group of a document series.</summary>
    [Guid("DEEDFEDD-99BF-4866-9C88-837D79B37688")]
    public enum BoSeriesGroupEnum {
        /// <summary>
        /// Groups start at 1, so default(BoSeriesGroupEnum), which is 0, is not a defined group. A
        /// zero-based index must be incremented by one before casting.
        /// </summary>
        sg_Group1 = 1,

        sg_Group2 = 2,

        sg_Group3 = 3,

        sg_Group4 = 4,

        sg_Group5 = 5,

        sg_Group6 = 6,

        sg_Group7 = 7,

        sg_Group8 = 8,

        sg_Group9 = 9,

        sg_Group10 = 10,
    }

    /// <summary>This enumerator is used to determine whether a UDO is masterdata or
    /// document.</summary>
    [Guid("054F484C-9381-48F6-9A04-D38496798218")]
    public enum BoUDOObjType {
        /// <summary>Masterdata-UDO.</summary>
        boud_MasterData = 1,

        /// <summary>Document-UDO.</summary>
        boud_Document = 3,
    }

    /// <summary>This enumeration is used to determine an element as a series chain
    /// data interface. See BoSeriesServiceDataInterface.</summary>
    [Guid("0FDED509-152A-4194-B34A-1A64467DDF7B")]
    public enum SeriesServiceDataInterfaces {
        /// <summary>A series chain service element.</summary>
        ssdiSeries = 0,

        /// <summary>
        /// Values run contiguously from 0 to 10 and must match the DI API numbering.
        /// </summary>
        ssdiSeriesCollection = 1,

        ssdiSeriesParams = 2,

        ssdiDocumentSeriesParams = 3,

        ssdiDocumentSeriesUserParams = 4,

        ssdiDocumentTypeParams = 5,

        ssdiDocumentChangeMenuName = 6,

        ssdiElectronicSeries = 7,

        ssdiElectronicSeriesCollection = 8,

        ssdiElectronicSeriesParams = 9,

        ssdiDefaultElectronicSeriesParams = 10,
    }

    /// <summary>This enumerator is used to determine the company service to retrieve.</summary>
    [Guid("3C32A378-6229-4F47-B618-A15FFD6BA1F9")]
    public enum ServiceTypes {
        /// <summary>Messages service</summary>
        MessagesService = 81,

        /// <summary>Series chain service.</summary>
        SeriesService = 35,

        /// <summary>Report Layout service</summary>
        ReportLayoutsService = 232,

        /// <summary>Form preferences service.</summary>
        FormPreferencesService = 41,

        /// <summary>G/L account service.</summary>
        AccountsService = 1001,

        /// <summary>Business partners service.</summary>
        BusinessPartnersService = 1002,

        /// <summary>User Menu service</summary>
        UserMenuService = 2002,

        /// <summary>Approval stages service</summary>
        ApprovalStagesService = 120,

        /// <summary>Alert management service</summary>
        AlertManagementService = 80,

        /// <summary>Approval templates service</summary>
        ApprovalTemplatesService = 121,

        /// <summary>Report filter template Service</summary>
        ReportFilterService = 180,

        /// <summary>External Calls service</summary>
        ExternalCallsService = 10000020,

        /// <summary>Project service</summary>
        ProjectsService = 63,

        /// <summary>Bank Statements service</summary>
        BankStatementsService = 10000003,

        /// <summary>Customs declaration service</summary>
        CustomsDeclarationService = 283,

        /// <summary>Alternative items service</summary>
        AlternativeItemsService = 107,

        /// <summary>Country/region of account category service</summary>
        AccountCategoryService = 238,

        /// <summary>Bill of exchange document type service</summary>
        BOEDocumentTypesService = 267,

        /// <summary>Bill of exchange portfolios service</summary>
        BOEPortfoliosService = 268,

        /// <summary>Bill of exchange instructions service</summary>
        BOEInstructionsService = 269,

        /// <summary>Country service</summary>
        CountriesService = 129,

        /// <summary>Sales opportunity interests service</summary>
        SalesOpportunityInterestsSetupService = 98,

        /// <summary>Sales opportunity sources service</summary>
        SalesOpportunitySourcesSetupService = 100,

        /// <summary>Sales opportunity competitors service</summary>
        SalesOpportunityCompetitorsSetupService = 109,

        /// <summary>Sales opportunity reasons service</summary>
        SalesOpportunityReasonsSetupService = 102,

        /// <summary>Predefined texts service</summary>
        PredefinedTextsService = 215,

        /// <summary>Business partner properties service</summary>
        BusinessPartnerPropertiesService = 44,

        /// <summary>Service call status service</summary>
        ServiceCallStatusService = 167,

        /// <summary>Service call problem types service</summary>
        ServiceCallProblemTypesService = 169,

        /// <summary>Department service</summary>
        DepartmentsService = 119,

        /// <summary>Employee roles service</summary>
        EmployeeRolesSetupService = 172,

        /// <summary>Branches service</summary>
        BranchesService = 118,

        /// <summary>Service call types service</summary>
        ServiceCallTypesService = 168,

        /// <summary>Service call origins service</summary>
        ServiceCallOriginsService = 192,

        /// <summary>Service call solution status service</summary>
        ServiceCallSolutionStatusService = 188,

        /// <summary>Cash discount service</summary>
        CashDiscountsService = 133,

        /// <summary>Dimensions service</summary>
        DimensionsService = 251,

        /// <summary>DNF code service</summary>
        DNFCodeSetupService = 140000041,

        /// <summary>Profit centers service</summary>
        ProfitCentersService = 61,

        /// <summary>NCM code setup service</summary>
        NCMCodesSetupService = 257,

        /// <summary>Dunning terms service</summary>
        DunningTermsService = 196,

        /// <summary>Distribution rule service</summary>
        DistributionRulesService = 62,

        /// <summary>Financial years service</summary>
        FinancialYearsService = 10000073,

        /// <summary>Section service</summary>
        SectionsService = 10000074,

        /// <summary>Certificate series service</summary>
        CertificateSeriesService = 10000075,

        /// <summary>Nature of assessees service</summary>
        NatureOfAssesseesService = 10000077,

        /// <summary>Material revaluation FIFO service</summary>
        MaterialRevaluationFIFOService = 1006,

        /// <summary>State service</summary>
        StatesService = 130,

        /// <summary>Payment blocks service</summary>
        PaymentBlocksService = 159,

        /// <summary>Alloction codes</summary>
        BankChargesAllocationCodesService = 239,

        /// <summary>Material group service</summary>
        MaterialGroupsService = 256,

        /// <summary>Service group service</summary>
        ServiceGroupsService = 255,

        /// <summary>Checks lines service</summary>
        CheckLinesService = 27,

        /// <summary>Credit card payment lines service</summary>
        CreditLinesService = 72,

        /// <summary>Bill of exchange lines service</summary>
        BOELinesService = 181,

        /// <summary>Deposits service</summary>
        DepositsService = 25,

        /// <summary>Change log service</summary>
        ChangeLogsService = 130000000,

        /// <summary>Approval requests service</summary>
        ApprovalRequestsService = 122,

        /// <summary>Deduction tax sub groups</summary>
        DeductionTaxSubGroupsService = 530000000,

        /// <summary>Employee transfers service</summary>
        EmployeeTransfersService = 480000001,

        /// <summary>GTIs service</summary>
        GTIsService = 1230000004,

        /// <summary>Cockpits service</summary>
        CockpitsService = 1210000000,

        /// <summary>Tax websites service</summary>
        TaxWebSitesService = 1160000000,

        /// <summary>Cash flow line items service</summary>
        CashFlowLineItemsService = 242,

        /// <summary>Tax code determination service</summary>
        TaxCodeDeterminationsService = 540000005,

        /// <summary>Report types service</summary>
        ReportTypesService = 10000196,

        /// <summary>Activity Service</summary>
        ActivitiesService = 1007,

        /// <summary>Accrual types service</summary>
        AccrualTypesService = 540000048,

        /// <summary>Cost center types service</summary>
        CostCenterTypesService = 540000042,

        /// <summary>Electronic file formats service.</summary>
        ElectronicFileFormatsService = 410000005,

        /// <summary>Dashboard packages service</summary>
        DashboardPackagesService = 1210000008,

        /// <summary>NF Models service</summary>
        NFModelsService = 540000056,

        /// <summary>External reconciliation service</summary>
        ExternalReconciliationsService = 26,

        /// <summary>Numeric Indexers Service</summary>
        BrazilNumericIndexersService = 540000066,

        /// <summary>String Indexers Service</summary>
        BrazilStringIndexersService = 540000065,

        /// <summary>Fuel Indexers Service</summary>
        BrazilFuelIndexersService = 540000067,

        /// <summary>Beverage Indexers Service</summary>
        BrazilBeverageIndexersService = 540000068,

        /// <summary>Blanket agreement service</summary>
        BlanketAgreementsService = 1250000025,

        /// <summary>Landed costs service</summary>
        LandedCostsService = 69,

        /// <summary>Extended Translation service</summary>
        ExtendedTranslationsService = 1320000005,

        /// <summary>KPIs service</summary>
        KPIsService = 1320000000,

        /// <summary>Target groups service</summary>
        TargetGroupsService = 1320000002,

        /// <summary>Campaign service</summary>
        CampaignsService = 1320000012,

        /// <summary>Business partner setups service</summary>
        PartnersSetupsService = 108,

        /// <summary>Journal Entry Document Type</summary>
        JournalEntryDocumentTypeService = 1560000001,

        /// <summary>Employee ID Type service</summary>
        EmployeeIDTypeService = 1560000000,

        /// <summary>Transaction codes </summary>
        TransactionCodesService = 45,

        /// <summary>Legal Data Service</summary>
        LegalDataService = 540000073,

        /// <summary>Service Tax Posting</summary>
        ServiceTaxPostingService = 1520000001,

        /// <summary>Batch Number Details Service</summary>
        BatchNumberDetailsService = 10000044,

        /// <summary>Serial Number Details Service</summary>
        SerialNumberDetailsService = 10000045,

        /// <summary>Occurrence Codes service</summary>
        OccurrenceCodesService = 1320000032,

        /// <summary>Retorno Codes service</summary>
        RetornoCodesService = 1320000028,

        /// <summary>Multi Indexers Service</summary>
        BrazilMultiIndexersService = 1720000001,

        /// <summary>Depreciation Type Pools service</summary>
        DepreciationTypePoolsService = 1470000004,

        /// <summary>Depreciation Types service</summary>
        DepreciationTypesService = 1470000000,

        /// <summary>Determination Criteria service</summary>
        DeterminationCriteriasService = 1470000048,

        /// <summary>GL Account Advanced Rules service</summary>
        GLAccountAdvancedRulesService = 1470000057,

        /// <summary>Warehouse Sublevel Codes service</summary>
        WarehouseSublevelCodesService = 10000205,

        /// <summary>Bin Location Attributes service</summary>
        BinLocationAttributesService = 10000204,

        /// <summary>Bin Location Fields service</summary>
        BinLocationFieldsService = 10000203,

        /// <summary>Bin Locations service</summary>
        BinLocationsService = 10000206,

        /// <summary>Enhanced Discount Groups service</summary>
        EnhancedDiscountGroupsService = 1470000077,

        /// <summary>Depreciation Areas service</summary>
        DepreciationAreasService = 1470000003,

        /// <summary>FA Account Determination service</summary>
        FAAccountDeterminationsService = 1470000002,

        /// <summary>Asset Classes service</summary>
        AssetClassesService = 1470000032,

        /// <summary>Asset Capitalization service</summary>
        AssetCapitalizationService = 1470000049,

        /// <summary>Asset Capitalization Credit Memo service</summary>
        AssetCapitalizationCreditMemoService = 1470000060,

        /// <summary>Asset Transfer service</summary>
        AssetTransferService = 1470000090,

        /// <summary>Asset Manual Depreciation service</summary>
        AssetManualDepreciationService = 1470000075,

        /// <summary>Asset Retirement service</summary>
        AssetRetirementService = 1470000094,

        /// <summary>Asset Bar Code service</summary>
        BarCodesService = 1470000062,

        /// <summary>Unit of Measurement Groups service</summary>
        UnitOfMeasurementGroupsService = 10000197,

        /// <summary>Unit of Measurements service</summary>
        UnitOfMeasurementsService = 10000199,

        /// <summary>Fixed Asset Items service</summary>
        FixedAssetItemsService = 1470000074,

        /// <summary>Asset Depreciation Groups service</summary>
        AssetDepreciationGroupsService = 1470000220,

        /// <summary>Asset Groups service</summary>
        AssetGroupsService = 1470000046,

        /// <summary>Attribute Groups service</summary>
        AttributeGroupsService = 1470000226,

        /// <summary>Intrastat Configuration service</summary>
        IntrastatConfigurationService = 1470000035,

        /// <summary>ExportDefinitionService</summary>
        IntegrationPackagesConfigureService = 1470000264,

        /// <summary>Employee Position service</summary>
        EmployeePositionService = 210,

        /// <summary>Employee Termination Reason service</summary>
        TerminationReasonService = 174,

        /// <summary>Employee Status service</summary>
        EmployeeStatusService = 173,

        /// <summary>Material revaluation SNB service</summary>
        MaterialRevaluationSNBService = 1980000001,

        /// <summary>Tracking notes service</summary>
        TrackingNotesService = 1980000009,

        /// <summary>Inventory Posting service</summary>
        InventoryPostingsService = 10000071,

        /// <summary>Inventory Counting service</summary>
        InventoryCountingsService = 1470000065,

        /// <summary>Inventory Opening Balances service</summary>
        InventoryOpeningBalancesService = 310000001,

        /// <summary>Email Group service</summary>
        EmailGroupsService = 234000004,

        /// <summary>NF Tax Category service</summary>
        NFTaxCategoriesService = 264,

        /// <summary>Government Payment Codes service</summary>
        GovPayCodesService = 243000001,

        /// <summary>Tax Code Determinations Based on Nature of Service Provider service</summary>
        TaxCodeDeterminationsTCDService = 266,

        /// <summary>Fiscal Printer service</summary>
        FiscalPrinterService = 541,

        /// <summary>POS Daily Summary </summary>
        POSDailySummaryService = 231000008,

        /// <summary>Cycle Count Determinations service</summary>
        CycleCountDeterminationsService = 1470000092,

        /// <summary>Service Call Problem subtypes service</summary>
        ServiceCallProblemSubTypesService = 234000015,

        /// <summary>Payment Schedule service</summary>
        PaymentCalculationService = 1470000079,

        /// <summary>Reports For Tax Invoice Service </summary>
        TaxInvoiceReportService = 245,

        /// <summary>Workflow Task service</summary>
        WorkflowTaskService = 1620000000,

        /// <summary>Campaign Response Type service</summary>
        CampaignResponseTypeService = 242000000,

        /// <summary>Withholding Tax Definition service</summary>
        WitholdingTaxDefinitionService = 234000019,

        /// <summary>Electronic Communication Action service</summary>
        ElectronicCommunicationActionService = 1470000073,

        /// <summary>Resources service</summary>
        ResourcesService = 290,

        /// <summary>Resource Properties service</summary>
        ResourcePropertiesService = 291,

        /// <summary>Resource Groups service</summary>
        ResourceGroupsService = 292,

        /// <summary>Resource Capacities service</summary>
        ResourceCapacitiesService = 1350000008,

        /// <summary>Project Management Configuration service</summary>
        ProjectManagementConfigurationService = 234000026,

        /// <summary>Project Management TimeSheet service</summary>
        ProjectManagementTimeSheetService = 234000024,

        /// <summary>Project Management service</summary>
        ProjectManagementService = 234000021,

        /// <summary>Electronic Communication Actions service</summary>
        ElectronicCommunicationActionsService = 1730000002,

        /// <summary>Recurring Transaction service</summary>
        RecurringTransactionService = 540000043,

        /// <summary>Value Mapping Communication service</summary>
        ValueMappingCommunicationService = 254000010,

        /// <summary>Value Mapping service</summary>
        ValueMappingService = 254000008,

        /// <summary>Expense Type service</summary>
        ExpenseTypeService = 242000007,

        /// <summary>Mobile Add-On Setting service</summary>
        MobileAddOnSettingService = 480000003,

        /// <summary>Activity Recipient Lists service</summary>
        ActivityRecipientListsService = 234000033,

        /// <summary>Mobile App service</summary>
        MobileAppService = 242000018,

        /// <summary>Route Stage service</summary>
        RouteStagesService = 296,

        /// <summary>Routing date Calculation service</summary>
        RoutingDateCalculationService = 256007001,

        /// <summary>Cost Element service</summary>
        CostElementService = 256000006,

        /// <summary>Internal Reconciliation service</summary>
        InternalReconciliationsService = 1004,

        /// <summary>India SAC Code service</summary>
        IndiaSacCodeService = 254000014,

        /// <summary>Query Authorization Group service</summary>
        QueryAuthGroupService = 410000341,

        /// <summary>User Group service</summary>
        UserGroupService = 231000000,

        /// <summary>Sensitive Data Access service</summary>
        SensitiveDataAccessService = 256000009,

        /// <summary>Transportation Document service</summary>
        TransportationDocumentService = 254000017,

        /// <summary>EWB Transporter service</summary>
        EWBTransporterService = 256000020,

        /// <summary>Default Elements for Correspondence service</summary>
        DefaultElementsforCRService = 256000023,

        /// <summary>Single User ConnectionService</summary>
        SingleUserConnectionService = 256000024,
    }
}
