/*
 * Wires the cost-accounting add-in into the running SAP Business One client: it subscribes to
 * application, form data and item events and routes each one to a handler object. For form data
 * events, the handler type is picked in the before-action pass from the business object type. That
 * same instance is then reused in the after-action pass and cleared. So the after-action dispatch
 * depends on the before-action call having run first for the same operation. Item events get a
 * fresh journal-entry handler on every call, so nothing is kept between their passes.
 */
using CylaLia.CostAccounting.Events;
using System;


namespace CylaLia.CostAccounting
{
    public class CostAccountingInitializer 
    {
        /// <summary>
        /// Shared between the two passes of one form data event: assigned when BeforeAction is
        /// true, read and then set to null when it is false.
        /// </summary>
        private IFormDataEventsHandler oFormDataEventsHandler;

        /// <summary>
        /// Creates the cost-accounting fields and subscribes the handlers below on the running
        /// application.
        /// </summary>
        public CostAccountingInitializer()
        {
            // The created object is not kept; only its constructor's work is wanted.
            new DataBase.UDFInitializator();
            SAPbouiCOM.Application application = Core.Connection.ConnectionHolder.Application;
            application.AppEvent += Application_AppEvent;
            application.FormDataEvent += Application_FormDataEvent;
            application.ItemEvent += Application_ItemEvent;
        }

        #region Event Handlers

        private void Application_AppEvent(SAPbouiCOM.BoAppEventTypes EventType)
        {
            // Shutdown or server termination ends the Windows Forms message loop, a company change
            // restarts the process, and a language change is deliberately ignored.
            switch (EventType)
            {
                case SAPbouiCOM.BoAppEventTypes.aet_ShutDown:
                case SAPbouiCOM.BoAppEventTypes.aet_ServerTerminition:
                    System.Windows.Forms.Application.Exit();
                    break;
                case SAPbouiCOM.BoAppEventTypes.aet_LanguageChanged:
                    break;
                case SAPbouiCOM.BoAppEventTypes.aet_CompanyChanged:
                    System.Windows.Forms.Application.Restart();
                    break;
            }
        }

        private void Application_FormDataEvent(ref SAPbouiCOM.BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent)
        {
            BubbleEvent = true;
            int formTypeEx;
            // A FormTypeEx that does not parse as an integer ends handling early with BubbleEvent
            // left true.
            if (!(int.TryParse(BusinessObjectInfo.FormTypeEx, out formTypeEx)))
                return;
            if (BusinessObjectInfo.BeforeAction)
            {
                // Business object type "30" gets the journal-entry handler; every other type gets
                // the global one.
                if (BusinessObjectInfo.Type == "30")
                    oFormDataEventsHandler = new JournalEntriesFormDataEventsHandler();
                else
                    oFormDataEventsHandler = new GlobalFormDataEventsHandler();
                if (BusinessObjectInfo.EventType == SAPbouiCOM.BoEventTypes.et_FORM_DATA_UPDATE)
                {
                    // BubbleEvent is passed by value, so the handler cannot cancel the event; it
                    // is always returned as true.
                    oFormDataEventsHandler.FormDataUpdateBefore(ref BusinessObjectInfo, BubbleEvent);
                }
            }
            else
            {
                if (BusinessObjectInfo.ActionSuccess)
                {
                    switch (BusinessObjectInfo.EventType)
                    {
                        case SAPbouiCOM.BoEventTypes.et_FORM_DATA_ADD:
                            {
                                oFormDataEventsHandler.FormDataAddAfter(ref BusinessObjectInfo, BubbleEvent);
                            }
                            break;
                        case SAPbouiCOM.BoEventTypes.et_FORM_DATA_UPDATE:
                            {
                                oFormDataEventsHandler.FormDataUpdateAfter(ref BusinessObjectInfo, BubbleEvent);
                            }
                            break;
                        case SAPbouiCOM.BoEventTypes.et_FORM_DATA_LOAD:
                            {
                                oFormDataEventsHandler.FormDataLoadAfter(ref BusinessObjectInfo, BubbleEvent);
                            }
                            break;
                    }
                }
                // Cleared even when the action failed, so the next event's before-action pass must
                // choose a new handler.
                oFormDataEventsHandler = null;
            }
        }

        private void Application_ItemEvent(string FormUID, ref SAPbouiCOM.ItemEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            if (pVal.BeforeAction)
            {
                // A new instance per callback means no state is carried from the before-action
                // pass to the after-action pass.
                IItemEventsHandler oItemEventsHandler = new JournalEntriesItemEventsHandler();
                if (pVal.EventType == SAPbouiCOM.BoEventTypes.et_ITEM_PRESSED)
                    oItemEventsHandler.ItemPressedBefore(ref pVal, BubbleEvent);
            }
            else
            {
                IItemEventsHandler oItemEventsHandler = new JournalEntriesItemEventsHandler();
                if (pVal.ActionSuccess)
                {
                    switch (pVal.EventType)
                    {
                        case SAPbouiCOM.BoEventTypes.et_FORM_LOAD:
                            oItemEventsHandler.FormLoadAfter(ref pVal, BubbleEvent);
                            break;
                        // A successful item press is accepted but has no after-action work.
                        case SAPbouiCOM.BoEventTypes.et_ITEM_PRESSED:

                            break;
                    }
                }
            }

        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Looks the item up by its UID on the form and sets its Enabled flag to the given value.
        /// </summary>
        private void EnableDisableUDFFormItem(ref SAPbouiCOM.Form form, string itemUID, bool enable)
        {
            form.Items.Item(itemUID).Enabled = enable;
        }
        #endregion
    }
}
