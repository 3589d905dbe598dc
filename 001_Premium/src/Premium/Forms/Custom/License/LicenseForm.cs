/*
 * Shows and edits the add-on's license settings on an SAP Business One form. InitializeForm first
 * checks that the license server can be reached, then loads the saved server address and port into
 * the form's user data sources and fills in the license status fields. ChangeConfig runs its steps
 * in a set order: it saves the address and port through UpdateConfiguration, reloads the custom
 * configuration, runs TestConnection, then calls FillData again. ChangeLicense loads a license
 * file and refreshes the same fields. Every method except InitializeForm relies on the form stored
 * by InitializeForm.
 */
using SAPbouiCOM;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Ninject;

using Premium.Connections;
using Premium.Utilities;
using Premium.Utilities.SAP;


namespace Premium.Forms.Custom.License
{
    public class LicenseForm : AbstractFormInitializer
    {
        /// <summary>
        /// Holds the UIDs of form items that the code looks up by name.
        /// </summary>
        internal class Controls
        {
            public const string imgBanner = "imgBanner";
        }

        private SAPbouiCOM.Form form;

        public const string FormType = "PremiumLicence";
        public override string FormName { get { return FormType; } }

        /// <summary>
        /// Becomes true only after InitializeForm finishes without error. OnFormResizeAfter sets it
        /// back to false on every call.
        /// </summary>
        private bool isFormResizedForInitialization = false;

        public LicenseForm(IKernel kernel) : base(kernel)
        {
            this.formresizer = null;
        }

        public override void InitializeForm(SAPbouiCOM.Form form)
        {

            // Any exception from creating the client or from HasConnection ends initialization
            // here, before the form is frozen or made visible. A HasConnection that returns false
            // without throwing does not stop it.
            try
            {
                var licenseClient = kernel.Get<LicenseClient>();
                licenseClient.HasConnection();
            }
            catch
            {
                kernel.Get<SAPConnection>().application.StatusBar.SetText("Niewłaściwe połączenie z serwerem licencji.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                return;
            }


            // Kept in a local so that the finally block can release the Items COM object whether
            // initialization succeeds or fails.
            var items = form.Items;
            try
            {
                this.form = form;
                // The freeze is lifted in the finally block, and the form is made visible there as
                // well, so that a failed load still shows the form.
                form.Freeze(true);

                //set image
                String fileToLoad = Path.Combine(Environment.CurrentDirectory, "UI\\Images\\Premium.jpg");
                (items.Item(Controls.imgBanner).Specific as SAPbouiCOM.PictureBox).Picture = fileToLoad;

                //get license config data from SAP user defined table
                UpdateConfiguration(true);

                //update ui user data sources from data
                FillData();

                isFormResizedForInitialization = true;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex);
                kernel.Get<SAPConnection>().application.StatusBar.SetText("Error while getting license information", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
            }
            finally
            {
                form.Visible = true;
                form.Freeze(false);
                Memory.ReleaseComObject(items);
            }


        }

        /// <summary>
        /// With init true, copies the saved address and port from config row "01" into the
        /// licuid/portuid data sources. With init false, writes the data sources back to that row.
        /// If row "01" does not exist, it is created in either mode, and empty fields default to
        /// "localhost" and "30002". Returns false when the row could not be saved.
        /// </summary>
        internal bool UpdateConfiguration(bool init = false)
        {
            UserDataSources userDataSources = null;
            UserDataSource userDataSource = null;
            SAPbobsCOM.UserTables uts = null;
            SAPbobsCOM.UserTable ut = null;
            SAPbobsCOM.UserFields flds = null;
            SAPbobsCOM.Fields f = null;
            SAPbobsCOM.Field fUsr = null;
            SAPbobsCOM.Field fProt = null;
            SAPbobsCOM.Field fGusEn = null;
            
            try
            {
                userDataSources = form.DataSources.UserDataSources;
                uts = kernel.Get<SAPConnection>().Company.UserTables;

                ut = uts.Item("CT_PR_CONF");
                // GetByKey loads row "01" into ut when it exists. That loaded row is what the
                // field reads below and ut.Update work on.
                if (ut.GetByKey("01"))
                {
                    flds = ut.UserFields;
                    f = flds.Fields;
                    fUsr = f.Item("U_LicSerAd");
                    fProt = f.Item("U_LicSerPR");
                    fGusEn = f.Item("U_EnNipGus");
                    if (init)
                    {
                        var uid = userDataSources.Item("licuid");
                        uid.Value = fUsr.Value;

                        var puid = userDataSources.Item("portuid");
                        puid.Value = fProt.Value;
                    }
                    else
                    {
                        fUsr.Value = userDataSources.Item("licuid").Value;
                        fProt.Value = userDataSources.Item("portuid").Value;
                        // A save always sets this flag field to "N", whatever it held before. Init
                        // mode leaves it untouched.
                        fGusEn.Value = "N";

                        // A DI API Update returns 0 on success. Any other code is reported on the
                        // status bar and gives false.
                        if (ut.Update() != 0)
                        {
                            kernel.Get<SAPConnection>().application.StatusBar.SetText("Could not save configuration data", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
                            return false;
                        }
                        else
                        {
                            kernel.Get<SAPConnection>().application.StatusBar.SetText("Configuration has been saved.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Success);
                        }
                    }
                    return true;
                }
                else
                {
                    // The row is missing, so a new one is built with code "01". Each field falls
                    // back to a default when its data source is empty.
                    ut.Code = "01";
                    ut.Name = "Config Data";
                    flds = ut.UserFields;
                    f = flds.Fields;
                    fUsr = f.Item("U_LicSerAd");
                    if (userDataSources.Item("licuid").Value == "")
                    {
                        fUsr.Value = "localhost";
                    }
                    else
                    {
                        fUsr.Value = userDataSources.Item("licuid").Value.ToString();
                    }

                    fProt = f.Item("U_LicSerPR");

                    if (userDataSources.Item("portuid").Value == "")
                    {
                        fProt.Value = "30002";
                    }
                    else
                    {
                        fProt.Value = userDataSources.Item("portuid").Value.ToString();
                    }
                }

                // Only the path that creates a new row reaches Add. The existing-row path has
                // already returned above.
                if (ut.Add() != 0)
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Could not save configuration data", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
                    return false;
                }
                else
                {
                    // After a successful Add, both data sources are set to "localhost" and
                    // "30002", even when other values were just stored.
                    userDataSources.Item("licuid").Value = "localhost";
                    userDataSources.Item("portuid").Value = "30002";
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Configuration has been saved.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Success);
                    return true;
                }
            }
            finally
            {
                // Runs on every return path, including the early returns inside the try block.
                // userDataSource is never assigned here and stays null.
                Memory.ReleaseComObject(userDataSource, userDataSources, fGusEn, fProt, fUsr, f, flds, ut, uts);
            }
        }


        public void OnFormResizeAfter(string FormUid, ref ItemEvent itemEvent)
        {
            SAPbouiCOM.Form form;

            // Looks up the form only on the after-action event and only while the initialization
            // flag is false. The result is not used afterwards.
            if (!itemEvent.BeforeAction)
            {
                if (isFormResizedForInitialization == false)
                    form = kernel.Get<SAPConnection>().application.Forms.Item(FormUid);
            }

            var isInitialized = kernel.Get<SAPConnection>().application.Forms.Item(FormUid).Visible;
            isFormResizedForInitialization = false;
        }


        public void ChangeLicense()
        {
            string path = string.Empty;
            // OpenFileDialog needs a single-threaded apartment thread. The dialog therefore runs
            // on its own STA thread, and Join blocks the caller until the dialog closes.
            Thread myThread = new Thread(() =>
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Xml files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.RestoreDirectory = true;

                // The owner is a new topmost, minimized window. When the user cancels, path stays
                // empty, File.Exists("") is false, and nothing further happens.
                if (openFileDialog.ShowDialog(new System.Windows.Forms.Form { TopMost = true, WindowState = FormWindowState.Minimized }) == DialogResult.OK)
                {
                    path = openFileDialog.FileName;
                }
            });
            myThread.SetApartmentState(ApartmentState.STA);
            myThread.Start();
            myThread.Join();



            if (File.Exists(path))
            {
                // The license fields are refreshed only when LoadLicense accepts the file.
                // Otherwise only an error message is shown.
                if (kernel.Get<LicenseClient>().LoadLicense(path))
                {
                    FillData();
                }
                else
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("License file is incorrect", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
                }
            }
        }



        private void FillData()
        {
            UserDataSources userDataSources = null;
            UserDataSource userDataSource = null;
            try
            {
                string SAPVersion = kernel.Get<SAPConnection>().Company.Version.ToString();

                userDataSources = form.DataSources.UserDataSources;

                // A trial license is reported as trial without checking IsValid. Any other license
                // shows "valid" only when IsValid accepts the first three characters of the
                // version.
                var status = "License is not valid";
                if (kernel.Get<LicenseClient>().IsTrial())
                {
                    status = "License is in trial mode";
                }
                else if (kernel.Get<LicenseClient>().IsValid(SAPVersion.Substring(0, 3)))
                {
                    status = "License is valid";
                }

                userDataSource = userDataSources.Item("status");
                userDataSource.ValueEx = status;

                userDataSource = userDataSources.Item("hkey");
                userDataSource.ValueEx = kernel.Get<LicenseClient>().GetHKey();


                userDataSource = userDataSources.Item("days");
                userDataSource.ValueEx = kernel.Get<LicenseClient>().DaysLeft().ToString();

                userDataSource = userDataSources.Item("version");

                // Splits the version text as one character, two characters, then the rest. For
                // example, "930250" gives IsValid "930" and is shown as "9.30.250". The Substring
                // calls need at least three characters.
                userDataSource.ValueEx = string.Format("{0}.{1}.{2}", SAPVersion.Substring(0, 1), SAPVersion.Substring(1, 2), SAPVersion.Substring(3));

                // Its return value is ignored, so only the call's own effects matter here.
                kernel.Get<LicenseClient>().CanUseAppFunc(SAPVersion.Substring(0, 3));
            }
            finally
            {
                Memory.ReleaseComObject(userDataSource, userDataSources);
            }
        }


        public void TestConnection()
        {
            UserDataSources userDataSources = null;
            UserDataSource userDataSource = null;
            try
            {
                userDataSources = form.DataSources.UserDataSources;

                userDataSource = userDataSources.Item("licuid");
                var uid = userDataSource.Value;

                userDataSource = userDataSources.Item("portuid");
                var puid = userDataSource.Value;


                // Joins host and port with a colon. For example, "localhost" and "30002" give
                // "localhost:30002".
                var port = uid + ":" + puid;

                // Points the client at the entered address before testing it, so the check uses
                // the values on the form rather than the saved ones.
                kernel.Get<LicenseClient>().Initialize(port);

                if (kernel.Get<LicenseClient>().HasConnection())
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Poprawne połączenie z serwerem licencji.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Success);
                }
                else
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Niewłaściwe połączenie z serwerem licencji.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
            }
            catch
            {
                kernel.Get<SAPConnection>().application.StatusBar.SetText("Niewłaściwe połączenie z serwerem licencji.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
            }
            finally
            {
                Memory.ReleaseComObject(userDataSource, userDataSources);
            }
        }





        public void ChangeConfig()
        {
            UserDataSources userDataSources = null;
            UserDataSource userDataSource = null;
            SAPbobsCOM.UserTables uts = null;
            SAPbobsCOM.UserTable ut = null;
            SAPbobsCOM.UserFields flds = null;
            SAPbobsCOM.Fields f = null;
            SAPbobsCOM.Field fUsr = null;
            SAPbobsCOM.Field fProt = null;

            try
            {
                form.Freeze(true);

                //update user provided configuration
                bool saved = UpdateConfiguration();

                //connect to new license config data
                kernel.Get<Common>().readCustomConfig();

                //check the new connection
                TestConnection();

                //get new license data
                FillData();

                //inform user; a failed save is reported last, not as saved
                if (saved)
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Dane zostały zapisane", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Warning);
                else
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("Could not save configuration data", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
            }
            finally
            {
                form.Freeze(false);
                Memory.ReleaseComObject(userDataSource, userDataSources, fProt, fUsr, f, flds, ut, uts);
            }
        }
    }
}
