/*
 * Starts the add-on and keeps it running. Main points the working folder at the executable and
 * calls Start, which does all of the setup. Start connects through the UI API, takes the DI
 * company from that session and builds a Ninject kernel of singletons. It stores the connection in
 * both SAPConnection and ConnectionHolder, creates tables and fields, reads the configuration and
 * runs the licence check. Then it adds the menus and registers the event handlers. The
 * configuration is read before the menus and handlers, because both are built from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaLia.Core.Connection;
using Ninject;
using Premium.Connections;
using Premium.Database.Abstract;
using Premium.Database.Tables;
using Premium.Forms.Custom.License;
using Premium.Handlers.GUS;
using Premium.Services;
using Premium.UI.Menus;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbobsCOM;

namespace Premium
{
    /// <summary>
    /// The add-on's start: the SAP client runs "Premium.exe connection-string".
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Relative file paths then resolve against the folder of the executable, whatever
            // directory the process was started from.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // args[0] must hold the connection string; with no argument this throws
            // IndexOutOfRangeException before anything connects.
            Start(args[0]);
            // A message loop with no form keeps the process running, so the COM events registered
            // in Start keep being handled.
            System.Windows.Forms.Application.Run();
        }

        /// <summary>
        /// Connects, creates the add-on's tables and fields, reads the configuration, builds the
        /// menus and subscribes the event handlers; everything but the message loop.
        /// </summary>
        public static IKernel Start(string connectionString)
        {
            var guiApi = new SAPbouiCOM.SboGuiApi();
            guiApi.Connect(connectionString);
            SAPbouiCOM.Application application = guiApi.GetApplication(-1);
            // The DI API company comes from the UI session, so both work on the same logged-in
            // company.
            Company company = application.Company.GetDICompany();

            // Every binding is a singleton, so each kernel.Get of a type returns one shared
            // instance; SAPConnection is filled just below, before any service reads it.
            IKernel kernel = new StandardKernel();
            kernel.Bind<SAPConnection>().ToSelf().InSingletonScope();
            kernel.Bind<Common>().ToSelf().InSingletonScope();
            kernel.Bind<LicenseClient>().ToSelf().InSingletonScope();
            kernel.Bind<GUSService>().ToSelf().InSingletonScope();
            kernel.Bind<VIESService>().ToSelf().InSingletonScope();
            kernel.Bind<WhiteListService>().ToSelf().InSingletonScope();
            kernel.Bind<PremiumConfService>().ToSelf().InSingletonScope();
            kernel.Bind<Forms.SAP.BusinessPartnersForm>().ToSelf().InSingletonScope();
            kernel.Bind<Forms.Custom.CaptchaForm.CaptchaForm>().ToSelf().InSingletonScope();
            kernel.Bind<UDOLineService>().ToSelf().InSingletonScope();
            kernel.Bind<CrystalPrintingService>().ToSelf().InSingletonScope();
            kernel.Bind<ReportHandler>().ToSelf().InSingletonScope();
            kernel.Bind<LicenseForm>().ToSelf().InSingletonScope();
            // The kernel's SAPConnection and the static ConnectionHolder get the same two objects,
            // so code using either sees one connection.
            kernel.Get<SAPConnection>().application = application;
            kernel.Get<SAPConnection>().Company = company;
            ConnectionHolder.Application = application;
            ConnectionHolder.Company = company;

            // Tables and fields come first, so the configuration table and its row "01" exist when
            // readCustomConfig runs.
            CreateTablesAndFields(company);
            kernel.Get<Common>().readCustomConfig();
            var conf = kernel.Get<Common>().PremiumConf;
            // Only the first three digits of the version go to the licence check; for example, a
            // version of 1000100 gives "100".
            kernel.Get<LicenseClient>().CanUseAppFunc(company.Version.ToString().Substring(0, 3));

            foreach (var item in MenuBuilder.BuildThirdMenuItems(application, conf))
            {
                SAPbouiCOM.Menus menus = null;
                try
                {
                    // The last entry of ServiceSubMenus is the parent menu whose submenus receive
                    // this item.
                    menus = application.Menus.Item(item.ServiceSubMenus.Last()).SubMenus;
                    // Skipping an existing UniqueID keeps a later run from adding the same entry
                    // twice.
                    if (!application.Menus.Exists(item.UniqueID))
                        menus.AddEx(item.MenuParameters);
                }
                finally
                {
                    // The item is disposed and the submenu collection released even when AddEx
                    // throws.
                    item.Dispose();
                    Memory.ReleaseComObject(menus);
                }
            }

            new EventRouter(kernel, conf).Register(application);
            // These modules are created only for what their constructors do; the instances are not
            // kept.
            if (conf.EnCostAccounting)
                new CylaLia.CostAccounting.CostAccountingInitializer();
            if (conf.EnUserFieldsUpdater)
                new UserFieldsUpdater.UserFieldsUpdater();
            return kernel;
        }

        /// <summary>
        /// The add-on's user tables and the partner and document fields that its queries name;
        /// row "01" of the configuration is added when absent so the field defaults apply.
        /// </summary>
        static void CreateTablesAndFields(Company company)
        {
            foreach (AbstractTable table in new AbstractTable[] { new PremiumConfTable(), new PrintUdoTable(), new UdoLineTable(), new PremiumWhiteListLogTable() })
                table.Create(company);

            // AddField prefixes each name with "U_"; the OCRD pairs are the status and date
            // columns that FillStatus writes.
            var fields = new List<AbstractField>
            {
                new AbstractField { Tablename = "OCRD", Name = "VatPLStat", Description = "Status VAT PL", FieldType = BoFieldTypes.db_Alpha, EditSize = 1 },
                new AbstractField { Tablename = "OCRD", Name = "VatPLStatU", Description = "Data statusu VAT PL", FieldType = BoFieldTypes.db_Date },
                new AbstractField { Tablename = "OCRD", Name = "VatEUStat", Description = "Status VAT UE", FieldType = BoFieldTypes.db_Alpha, EditSize = 1 },
                new AbstractField { Tablename = "OCRD", Name = "VatEUStatU", Description = "Data statusu VAT UE", FieldType = BoFieldTypes.db_Date },
                new AbstractField { Tablename = "OPCH", Name = "CT_WL_Date", Description = "Data sprawdzenia BL", FieldType = BoFieldTypes.db_Date },
                new AbstractField { Tablename = "OPCH", Name = "CT_WL_Entry", Description = "Wpis logu BL", FieldType = BoFieldTypes.db_Numeric, EditSize = 11 },
                new AbstractField { Tablename = "OPCH", Name = "CT_WL_Result", Description = "Wynik BL", FieldType = BoFieldTypes.db_Alpha, EditSize = 254 },
            };
            foreach (var field in fields)
                AbstractTable.AddField(company, field);

            UserTable conf = null;
            try
            {
                conf = company.UserTables.Item(Common.ConfTable);
                // When row "01" is absent, the same UserTable object is filled and added as that
                // row.
                if (!conf.GetByKey("01"))
                {
                    conf.Code = "01";
                    conf.Name = "Config Data";
                    conf.Add();
                }
            }
            finally
            {
                // Released even if Add throws, like the other COM objects here.
                Memory.ReleaseComObject(conf);
            }
        }
    }
}
