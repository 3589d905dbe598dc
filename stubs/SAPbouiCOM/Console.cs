// Stand-in of the SAP Business One client a user types into: one command a line, each raising
// what the SAP client raises (before and after events). Commands:
//   open <formType> [<key>]            set <form> <item> <value>      set <form> <matrix> <column> <row> <value>
//   press <form> <item>                dblclick <form> <matrix> <column> <row>
//   rclick <form> <item> [<row>]       menu <menuUid>                 show [<form>]          quit
// A form is named by its UID or its type (the newest of that type).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SAPbouiCOM
{
    public partial class Application
    {
        // The context menu opened by rclick: its after-event comes when the menu closes (with the next command).
        Form contextForm;
        ContextMenuInfo contextInfo;
        bool quit;

        /// <summary>
        /// No SAPbouiCOM class reads typed commands; this loop feeds the add-on one line at a time.
        /// When the input ends without a quit, it runs quit itself, so the add-on still receives
        /// the shutdown event.
        /// </summary>
        internal void ReadCommands(TextReader input)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null) RunCommand(line);
            if (!quit) RunCommand("quit");
        }

        /// <summary>
        /// Runs one command and returns what it printed (status bar, message boxes, show, errors), preceded by
        /// what was printed outside any command since the previous one (e.g. by the add-on's background tasks).
        /// </summary>
        public string RunCommand(string line)
        {
            lock (cmdLock)
            {
                var sb = new StringBuilder();
                lock (outLock)
                {
                    sb.Append(between);
                    between.Clear();
                    capture = sb;
                }
                try { Execute(line ?? ""); }
                catch (Exception e) { Print($"[error] {e.Message}"); }
                finally { lock (outLock) capture = null; }
                return sb.ToString();
            }
        }

        static string Rest(string line, int n)
        {
            var m = Regex.Match(line, @"^\s*(?:\S+\s+){" + n + @"}(.*)$");
            return m.Success ? m.Groups[1].Value.TrimEnd('\r') : "";
        }

        void Execute(string line)
        {
            var t = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0) return;
            var cmd = t[0].ToLowerInvariant();
            int args = Array.IndexOf(new[] { "show", "quit", "open", "menu", "set", "press", "dblclick", "rclick" }, cmd);
            if (args < 0) throw new Exception($"Unknown command {t[0]}");
            if (t.Length < (args < 2 ? 1 : args < 4 ? 2 : 3)) throw new Exception($"Too few arguments: {line}");
            if (cmd != "menu") CloseContextMenu();
            Form f = args >= 4 ? Forms.Find(t[1]) : null;
            Item it = f?.Items.Item(t[2]);
            if (f != null) Forms.active = f;
            switch (cmd)
            {
                case "open": Forms.Open(t[1], Rest(line, 2)); break;
                case "set": Set(f, it, line); break;
                case "press": Press(f, it); break;
                case "dblclick":
                    int row = t.Length > 4 ? int.Parse(t[4]) : -1;
                    if (t.Length > 3) ((Matrix)it.Spec).Columns.Item(t[3]);
                    if (f.Ev(BoEventTypes.et_DOUBLE_CLICK, true, it.UniqueID, t.Length > 3 ? t[3] : "", row)) f.Ev(BoEventTypes.et_DOUBLE_CLICK, false, it.UniqueID, t.Length > 3 ? t[3] : "", row);
                    break;
                case "rclick":
                    var info = new ContextMenuInfo { BeforeAction = true, FormUID = f.UniqueID, ItemUID = it.UniqueID, Row = t.Length > 3 ? int.Parse(t[3]) : -1 };
                    if (!RaiseRightClick(info)) break;
                    foreach (MenuItem m in f.Menu) Print($"[menu] {m.UID} {m.String}");
                    contextForm = f;
                    contextInfo = info;
                    break;
                case "menu": Menu(t[1]); break;
                case "show": Show(t.Length > 1 ? Forms.Find(t[1]) : null); break;
                // The SAP client raises aet_ShutDown when it closes; here quit raises it and stops
                // the command loop. It opens no dialog and closes no forms.
                case "quit": quit = true; RaiseApp(BoAppEventTypes.aet_ShutDown); break;
            }
        }

        void CloseContextMenu()
        {
            var f = contextForm;
            if (f == null) return;
            contextForm = null;
            RaiseRightClick(new ContextMenuInfo { BeforeAction = false, ActionSuccess = true, FormUID = f.UniqueID, ItemUID = contextInfo.ItemUID, Row = contextInfo.Row });
        }

        /// <summary>A value typed into an item or a matrix cell: the change, then its events (a cancelled before-event undoes it).</summary>
        void Change(Form f, string item, string col, int row, Func<string> get, Action<string> set, string value, bool affectsMode, BoEventTypes type)
        {
            var old = get();
            bool changed = old != value;
            set(value);
            if (!f.Ev(type, true, item, col, row, changed: changed)) { set(old); return; }
            if (changed && affectsMode && f.Mode == BoFormMode.fm_OK_MODE) f.Mode = BoFormMode.fm_UPDATE_MODE;
            f.Ev(type, false, item, col, row, changed: changed);
            if (type == BoEventTypes.et_VALIDATE) f.Ev(BoEventTypes.et_LOST_FOCUS, false, item, col, row);
        }

        void Set(Form f, Item it, string line)
        {
            if (!it.Enabled || !it.Visible) throw new Exception($"Item - {it.UniqueID} is not editable");
            var sp = it.Spec;
            if (sp is Matrix m)
            {
                var t = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length < 5) throw new Exception($"Too few arguments: {line}");
                var col = m.Columns.Item(t[3]);
                int row = int.Parse(t[4]);
                if (!col.Editable || !col.Visible) throw new Exception($"Column - {col.UniqueID} is not editable");
                if (row == m.RowCount + 1) m.rows.Add(new Matrix.Row());
                var r = m.At(row);
                var v = Rest(line, 5);
                if (col.Type == BoFormItemTypes.it_COMBO_BOX) v = Valid(col.ValidValues, v);
                Change(f, it.UniqueID, col.UniqueID, row, () => r[col.UniqueID], x => r[col.UniqueID] = x, v, it.AffectsFormMode,
                    col.Type == BoFormItemTypes.it_COMBO_BOX ? BoEventTypes.et_COMBO_SELECT : BoEventTypes.et_VALIDATE);
                return;
            }
            var value = Rest(line, 3);
            if (sp is ComboBox cb) Change(f, it.UniqueID, "", -1, () => it.Val, x => it.Val = x, Valid(cb.ValidValues, value), it.AffectsFormMode, BoEventTypes.et_COMBO_SELECT);
            else if (sp is CheckBox ch) Change(f, it.UniqueID, "", -1, () => it.Val, x => it.Val = x, value == ch.ValOn || value == "1" ? ch.ValOn : ch.ValOff, it.AffectsFormMode, BoEventTypes.et_ITEM_PRESSED);
            else if (sp is EditText) Change(f, it.UniqueID, "", -1, () => it.Val, x => it.Val = x, value, it.AffectsFormMode, BoEventTypes.et_VALIDATE);
            else throw new Exception($"Item - {it.UniqueID} takes no value");
        }

        static string Valid(ValidValues values, string v)
            => (values.list.FirstOrDefault(x => x.Value == v) ?? values.list.FirstOrDefault(x => x.Description == v) ?? throw new Exception($"ComboBox - {v} is not a valid value")).Value;

        /// <summary>A click on an item: "1" adds or updates a system form's record (or confirms/closes), "2" closes, linked buttons open their object.</summary>
        void Press(Form f, Item it)
        {
            if (!it.Enabled || !it.Visible) throw new Exception($"Item - {it.UniqueID} is not enabled");
            var uid = it.UniqueID;
            if (!f.Ev(BoEventTypes.et_CLICK, true, uid)) return;
            f.Ev(BoEventTypes.et_CLICK, false, uid);
            if (!f.Ev(BoEventTypes.et_ITEM_PRESSED, true, uid)) return;
            bool ok = true, close = false;
            var sp = it.Spec;
            if (uid == "1" && sp is Button)
            {
                // A form in Find mode matches none of these branches, so pressing "1" does nothing
                // here, whereas in the SAP client that button runs the search.
                if (f.ObjectType != "" && (f.Mode == BoFormMode.fm_ADD_MODE || f.Mode == BoFormMode.fm_UPDATE_MODE)) ok = f.Save();
                else if (f.Mode == BoFormMode.fm_UPDATE_MODE) f.Mode = BoFormMode.fm_OK_MODE;
                else close = f.Mode == BoFormMode.fm_OK_MODE;
            }
            else if (uid == "2" && sp is Button) close = true;
            else if (sp is CheckBox ch)
            {
                ch.Checked = !ch.Checked;
                if (it.AffectsFormMode && f.Mode == BoFormMode.fm_OK_MODE) f.Mode = BoFormMode.fm_UPDATE_MODE;
            }
            else if (sp is LinkedButton lb)
            {
                var key = f.Items.Item(it.LinkTo).Val;
                if (key == "") throw new Exception($"Item - {it.LinkTo} holds no key to open");
                Forms.Open(Forms.TypeOf(lb.LinkedObjectType), key);
            }
            f.Ev(BoEventTypes.et_ITEM_PRESSED, false, uid, success: ok);
            if (close && Forms.list.Contains(f)) Forms.Close(f, true);
        }

        /// <summary>A chosen menu: events before and after, and the client's own action for the previous-record and print menus.</summary>
        void Menu(string uid)
        {
            var form = Forms.list.Count > 0 ? Forms.ActiveForm : null;
            var item = Menus.Exists(uid) ? Menus.Item(uid) : form != null && form.Menu.Exists(uid) ? form.Menu.Item(uid) : throw new Exception($"Menu - Menu {uid} not found");
            if (!item.Enabled) throw new Exception($"Menu - Menu {uid} is disabled");
            if (RaiseMenu(new SAPbouiCOM.MenuEvent { MenuUID = uid, BeforeAction = true }))
            {
                if (form != null && form.ObjectType != "" && uid == "1289") form.Previous();
                if (form != null && uid == "520") PrintForm(form);
                RaiseMenu(new SAPbouiCOM.MenuEvent { MenuUID = uid, BeforeAction = false });
            }
            CloseContextMenu();
        }

        /// <summary>Printing asks the add-on for the layout key (before and after), then prints.</summary>
        void PrintForm(Form f)
        {
            var info = new LayoutKeyInfo { BeforeAction = true, FormUID = f.UniqueID };
            if (!RaiseLayoutKey(info)) return;
            // The SAP client prints or previews a document at this point; the stub only prints one
            // line naming the form, its report type and the layout key the add-on chose.
            Print($"[print] {f.UniqueID} report {f.ReportType} key {info.LayoutKey}");
            RaiseLayoutKey(new LayoutKeyInfo { BeforeAction = false, FormUID = f.UniqueID, LayoutKey = info.LayoutKey });
        }

        /// <summary>The menu entries an add-on added, each with the entry it stands under.</summary>
        void ShowMenus(Menus menus, string parent)
        {
            foreach (MenuItem m in menus)
            {
                if (!MenuTree.Any(t => t[1] == m.UID)) Print($"menu {m.UID} \"{m.String}\" under {parent}");
                ShowMenus(m.SubMenus, m.UID);
            }
        }

        void Show(Form f)
        {
            if (f == null)
            {
                foreach (var x in Forms.list) Print($"{x.UniqueID} {x.TypeEx} \"{x.Title}\"");
                if (Forms.list.Count == 0) Print("(no open forms)");
                ShowMenus(Menus, "");
                return;
            }
            Print($"form {f.UniqueID} type {f.TypeEx} mode {f.Mode} title \"{f.Title}\"" + (f.ReportType != "" ? $" report {f.ReportType}" : ""));
            foreach (var it in f.Items.list.Where(i => i.Visible))
            {
                var b = it.DataBind;
                var bound = b.DataBound ? $" ({(b.ToTable ? b.TableName + "." : "")}{b.Alias})" : "";
                var sp = it.Spec;
                if (sp is Matrix m)
                {
                    Print($"  {it.UniqueID} matrix {m.RowCount} rows");
                    for (int r = 1; r <= m.RowCount; r++)
                        Print($"  {it.UniqueID}[{r}] " + string.Join(" ", m.Columns.list.Where(c => c.DataBind.ToTable || m.At(r)[c.UniqueID] != "").Select(c => $"{c.UniqueID}={m.At(r)[c.UniqueID]}")));
                }
                else if (sp is EditText || sp is ComboBox || sp is CheckBox || sp is PictureBox) Print($"  {it.UniqueID}{bound} = {it.Val}");
                else if (sp is StaticText || sp is Button || sp is Folder) Print($"  {it.UniqueID} [{it.caption}]");
            }
        }
    }
}
