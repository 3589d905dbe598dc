/*
 * Keeps a list of form, item and column references loaded from a configuration query, and adds
 * empty rows to matrices in SAP Business One forms. A row is added in two cases: when the last row
 * of a matrix is edited or filled from a choose-from-list, and when the user picks the row-insert
 * entry from a matrix's right-click menu. RightClickEvent adds that entry before the context menu
 * opens and removes it afterwards. The entry's UID carries the matrix item UID and the row number,
 * and MenuClickEvent reads both back from it. Every handler releases the COM wrappers it obtained.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Premium.Utilities.SAP;
using Ninject;
using Premium.Connections;
using Premium.Data;
using Premium.Data.Structs;
using Premium.Models;
using Premium.Queries;
using Premium.Utilities;
using SAPbobsCOM;
using SAPbouiCOM;
using Company = SAPbobsCOM.Company;
using Items = SAPbouiCOM.Items;

namespace Premium.Services
{
    public class UDOLineService
    {
        IKernel kernel;
        /// <summary>
        /// Each entry holds the first three columns of one configuration row, in order: form, item,
        /// column. The list is replaced on every refresh, not added to.
        /// </summary>
        public List<ColumnRef> ColumnRefs = new List<ColumnRef>();
        public UDOLineService(IKernel kernel)
        {
            this.kernel = kernel;
        }


        public void RegisterUDOLineService(Application application)
        {
            Company company = kernel.Get<SAPConnection>().Company;
            // The Company value is not passed anywhere; registration only loads the configuration.
            RefreshUDOLineConfiguration();
        }

        public void RefreshUDOLineConfiguration()
        {
            Recordset recordset = null;
            recordset = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
            // If the query fails, the recordset is released and the exception is rethrown before
            // Clear runs, so the previous ColumnRefs stay as they were.
            try
            {
                recordset.DoQuery(string.Format(MutualQueries.SelectUDOLSConfiguration));
            }
            catch
            {
                Memory.ReleaseComObject(recordset);
                throw;
            }
            ColumnRefs.Clear();
            for (int i = 0; i < recordset.RecordCount; i++)
            {
                Fields fields = null;
                Field field = null;
                // The Fields collection is fetched again for each record, and each Field is
                // released as soon as its value has been read, so no wrappers from earlier rows
                // stay alive.
                fields = recordset.Fields; ;
                field = fields.Item(0); ;
                string form = field.Value;
                Memory.ReleaseComObject(field);
                field = fields.Item(1); ;
                string item = field.Value;
                Memory.ReleaseComObject(field);
                field = fields.Item(2); ;
                string column = field.Value;
                Memory.ReleaseComObject(field);
                ColumnRef columnRef = new ColumnRef();
                columnRef.Form = form;
                columnRef.Item = item;
                columnRef.Column = column;
                ColumnRefs.Add(columnRef);
                // MoveNext is called before the Fields wrapper is released, so the next pass reads
                // a fresh collection for the new record.
                recordset.MoveNext();
                Memory.ReleaseComObject(fields);
            }
            Memory.ReleaseComObject(recordset);
        }

        public void OnValidateEvent(ref ItemEvent itemEvent, Application application)
        {
            if (itemEvent.ActionSuccess)
            {
                // Only after a successful action, and only when the value changed or the event
                // came from a choose-from-list. Other validations leave the matrix untouched.
                if (!itemEvent.ItemChanged && itemEvent.EventType != BoEventTypes.et_CHOOSE_FROM_LIST) { return; }
                Form form = null;
                Items items = null;
                Item item = null;
                Matrix matrix = null;
                DataSource dataSource = null;
                DBDataSources dBDataSources = null;
                DBDataSource dBDataSource = null;
                try
                {
                    form = application.Forms.Item(itemEvent.FormUID);
                    items = form.Items;
                    item = form.Items.Item(itemEvent.ItemUID);
                    matrix = item.Specific;
                    // Rows are added only from the last row. For example, with 5 rows, editing row
                    // 5 adds a sixth row, but editing row 3 returns here. The finally block still
                    // runs on this early return.
                    if (itemEvent.Row != matrix.RowCount) { return; }
                    // The table bound to the edited column's DataBind decides which DB data source
                    // is cleared.
                    string dataBindTable = matrix.Columns.Item(itemEvent.ColUID).DataBind.TableName;
                    dataSource = form.DataSources;
                    dBDataSources = dataSource.DBDataSources;
                    dBDataSource = dBDataSources.Item(dataBindTable);
                    try
                    {
                        // The bound DB data source is cleared before AddRow, so the clear always
                        // happens first.
                        dBDataSource.Clear();
                    }
                    catch
                    {
                        throw;
                    }
                    // Adds one row at position -1, which appends it after the last row.
                    matrix.AddRow(1, -1);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    Memory.ReleaseComObject(matrix, item, items, dBDataSource, dBDataSources, dataSource, form);
                }
            }
        }

        public void MenuClickEvent(ref MenuEvent menuEvent, Application application)
        {
            // Runs only after the menu action. MenuUID is expected to have the form written by
            // RightClickEvent. For example, "CT_UDOS|38|4" splits to item "38" and row 4, and one
            // row is added at position 4.
            if (!menuEvent.BeforeAction)
            {
                Form form = null;
                Matrix matrix = null;
                DataSource dataSource = null;
                DBDataSources dBDataSources = null;
                DBDataSource dBDataSource = null;
                try
                {
                    // The prefix in the first part is not checked here. A MenuUID with fewer than
                    // three parts throws IndexOutOfRangeException, and a row outside the Int16
                    // range makes Convert.ToInt16 throw.
                    string[] strArray = menuEvent.MenuUID.Split('|');
                    string ItemUID = strArray[1];
                    int Row = Convert.ToInt16(strArray[2]);
                    // Uses the active form, not a FormUID, so it relies on the clicked menu
                    // belonging to the form that currently has focus.
                    form = application.Forms.ActiveForm;
                    matrix = form.Items.Item(ItemUID).Specific as Matrix;
                    // The table is taken from column index 1 of the matrix, not from the clicked
                    // column.
                    string dataBindTable = matrix.Columns.Item(1).DataBind.TableName;
                    dataSource = form.DataSources;
                    dBDataSources = dataSource.DBDataSources;
                    dBDataSource = dBDataSources.Item(dataBindTable);
                    try
                    {
                        dBDataSource.Clear();
                    }
                    catch
                    {
                        throw;
                    }
                    matrix.AddRow(1, Row);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    Memory.ReleaseComObject(dBDataSource, dBDataSources, dataSource, matrix, form);
                }
            }
        }

        public void RightClickEvent(ref ContextMenuInfo eventInfo, Application application)
        {
            Form form = null;
            Menus menus = null;
            try
            {
                form = application.Forms.Item(eventInfo.FormUID);
                // Anything that is not a matrix returns here. The finally block still releases the
                // form.
                if (form.Items.Item(eventInfo.ItemUID).Type != BoFormItemTypes.it_MATRIX) { return; }
                try
                {
                    menus = form.Menu;
                    if (eventInfo.BeforeAction)
                    {
                        // Before the context menu opens, an entry is added at position 1. Its UID
                        // encodes the matrix item and the clicked row, which MenuClickEvent needs
                        // later.
                        menus.Add(string.Format("CT_UDOS|{0}|{1}", eventInfo.ItemUID, eventInfo.Row), "Wstaw wiersz", BoMenuType.mt_STRING, 1);
                    }
                    else
                        if (eventInfo.ActionSuccess)
                    {
                        // After a successful action, the entry with the same UID is removed, so it
                        // exists only while this one context menu is in use.
                        menus.RemoveEx(string.Format("CT_UDOS|{0}|{1}", eventInfo.ItemUID, eventInfo.Row));
                    }
                }
                catch
                {
                    throw;
                }

            }
            catch
            {
                // Every exception, including those rethrown by the inner block, is swallowed here,
                // so a right-click failure never reaches the caller.
                return;
            }
            finally
            {
                Memory.ReleaseComObject(menus, form);
            }
        }

    }
}
