/*
 * Base ID processor that looks the ID up through VIESService and hands the result to
 * BusinessPartnersForm.FillVIESData for the form with the given UID. Subclasses supply only
 * IsValidID and WrongID. The lookup runs on a thread-pool task while the caller blocks, and the
 * form stays frozen for the whole call. At the end the form is unfrozen, switched to update mode
 * and its COM reference released. ProcessAfter does nothing.
 */
using System;
using System.Threading.Tasks;
using Ninject;
using SAPbouiCOM;
using Premium.Connections;
using Premium.Data;
using Premium.Data.IDProcessers;
using Premium.Exceptions;
using Premium.Forms.SAP;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;

namespace Premium.Handlers.IDProcessers.Default
{
    public abstract class DefaultIDProcesser : IIDProcesser
    {
        public IIDCode IDCode { get; private set; }

        public DefaultIDProcesser(IIDCode code)
        {
            this.IDCode = code;
        }
        public abstract bool IsValidID();

        public abstract string WrongID { get; set; }

        public void ProcessBefore(IKernel kernel, int formCount, string formType, string formUid)
        {
            SAPbouiCOM.Form frm = kernel.Get<SAPConnection>().application.Forms.Item(formUid);
            frm.Freeze(true);
            try
            {
                VIESService viesService = new VIESService(kernel);

                VIESCheckVatService.VIESVatModel viesServiceModel = null;

                // Lookup failures are reported on the status bar and logged inside the task.
                // viesServiceModel then stays null, and the fill step below receives null rather
                // than an exception.
                var t = Task.Run(() =>
                {
                    try
                    {
                        viesServiceModel = viesService.GetVIESVatModel(this.IDCode.CountryCode, this.IDCode.ID, 6);
                    }
                    catch (Exception ex)
                    {
                        kernel.Get<SAPConnection>().application.StatusBar.SetText($"Contoso Premium: Błąd pobierania danych (VIES).", SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                        ErrorLogger.LogEx(ex, "");
                    }
                });

                // Blocks the calling thread until the lookup task has finished, so the fill below
                // always sees the task's final result.
                Task.WaitAll(t);

                //vies

                try
                {
                    // A failure while filling the form is reported and logged the same way, so
                    // ProcessBefore itself does not throw from this step.
                    kernel.Get<BusinessPartnersForm>().FillVIESData(frm, viesServiceModel);
                }
                catch (Exception ex)
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText($"Contoso Premium: Błąd podczas parsowania danych.", SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                    ErrorLogger.LogEx(ex, "");
                }
            }
            finally
            {
                frm.Freeze(false);
                // Update mode is set even when the lookup or the fill failed. It runs after
                // unfreezing and before the COM release that ends use of frm.
                frm.Mode = BoFormMode.fm_UPDATE_MODE;
                Memory.ReleaseComObject(frm);
            }
        }

        public void ProcessAfter(IKernel kernel)
        {
        }
    }
}
