// Stand-in of the SAP Business One UI API (SAPbouiCOM): the GUI API entry point, the client
// application (events, forms, menus, status bar, message box, form XML loading), its company.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SAPbouiCOM
{
    public class SboGuiApi
    {
        Application app;

        /// <summary>Where the console reads the user's commands from; null: no console (tests call Application.RunCommand).</summary>
        public static TextReader ConsoleInput { get; set; } = Console.In;

        /// <summary>
        /// Connects to the company database at the path given as connection string. The console starts
        /// reading commands once the add-on runs its message loop (the first idle of this thread).
        /// </summary>
        public void Connect(string connectionString)
        {
            var di = new SAPbobsCOM.Company { CompanyDB = connectionString };
            if (di.Connect() != 0) throw new Exception($"Cannot connect to the company database {connectionString}");
            app = new Application(di);
            var input = ConsoleInput;
            if (input == null) return;
            EventHandler start = null;
            start = (s, e) =>
            {
                System.Windows.Forms.Application.Idle -= start;
                new Thread(() => app.ReadCommands(input)) { IsBackground = true }.Start();
            };
            System.Windows.Forms.Application.Idle += start;
        }

        public Application GetApplication(int ConnectionID = -1) => app ?? throw new Exception("Not connected");
    }

    public class Company
    {
        readonly SAPbobsCOM.Company di;
        internal Company(SAPbobsCOM.Company di) { this.di = di; }

        /// <summary>The user logged on to the client (the DI company's user).</summary>
        public string UserName { get => di.UserName; set => di.UserName = value; }

        public dynamic GetDICompany() => di;
    }

    public class StatusBar
    {
        readonly Application app;
        internal StatusBar(Application app) { this.app = app; }

        public void SetText(string Text, BoMessageTime Seconds = BoMessageTime.bmt_Short, BoStatusBarMessageType Type = BoStatusBarMessageType.smt_Error)
            => app.Print($"[status {Type.ToString().Substring(4)}] {Text}");
    }

    public partial class Application
    {
        internal readonly SAPbobsCOM.Company DI;
        readonly object outLock = new object(), cmdLock = new object();
        StringBuilder capture;
        readonly StringBuilder between = new StringBuilder();

        // The client's menus the add-on hangs its entries under, and the record and print menus: parent, uid, caption.
        static readonly string[][] MenuTree =
        {
            new[] { "", "43520", "Modules" }, new[] { "43520", "3328", "Administration" }, new[] { "3328", "43524", "43524" },
            new[] { "43524", "8208", "8208" }, new[] { "3328", "8704", "8704" }, new[] { "8704", "13062", "13062" }, new[] { "8704", "43549", "43549" },
            new[] { "", "512", "File" }, new[] { "512", "520", "Print" },
            new[] { "", "1280", "Data" }, new[] { "1280", "1289", "Previous Record" },
        };

        internal Application(SAPbobsCOM.Company di)
        {
            DI = di;
            Company = new Company(di);
            Forms = new Forms(this);
            StatusBar = new StatusBar(this);
            Menus = new Menus();
            foreach (var m in MenuTree)
                (m[0] == "" ? Menus : Menus.Item(m[0]).SubMenus).Add(m[1], m[2], m[0] == "512" || m[0] == "1280" ? BoMenuType.mt_STRING : BoMenuType.mt_POPUP, -1);
        }

        public Company Company { get; }
        public Forms Forms { get; }
        public Menus Menus { get; }
        public StatusBar StatusBar { get; }
        public BoLanguages Language { get; set; } = BoLanguages.ln_Polish;

        public event _IApplicationEvents_ItemEventEventHandler ItemEvent;
        public event _IApplicationEvents_MenuEventEventHandler MenuEvent;
        public event _IApplicationEvents_FormDataEventEventHandler FormDataEvent;
        public event _IApplicationEvents_RightClickEventEventHandler RightClickEvent;
        public event _IApplicationEvents_LayoutKeyEventEventHandler LayoutKeyEvent;
        public event _IApplicationEvents_AppEventEventHandler AppEvent;

        /// <summary>Shows the text; the user answers with button 1.</summary>
        public int MessageBox(string Text, int DefaultBtn = 1, string Btn1Caption = "Ok", string Btn2Caption = "", string Btn3Caption = "")
        {
            Print($"[message] {Text}");
            return 1;
        }

        /// <summary>Creates the forms of the batch (Application/forms/action[@type='add']/form).</summary>
        public void LoadBatchActions(ref string XmlStr)
        {
            var doc = XDocument.Parse(XmlStr);
            foreach (var a in X.P(doc.Root, "forms/action"))
            {
                if (X.A(a, "type") != "add") throw new Exception($"LoadBatchActions - Action {X.A(a, "type")} is not supported");
                foreach (var f in X.P(a, "form"))
                {
                    var xml = new XElement("Application", new XElement("forms", new XElement("action", new XAttribute("type", "add"), f))).ToString();
                    var form = Forms.Add(f, X.A(f, "uid"), xml);
                    form.Ev(BoEventTypes.et_FORM_LOAD, false);
                    if (form.Visible) form.Visible = true;
                }
            }
        }

        public dynamic CreateObject(BoCreatableObjectType Object)
        {
            switch (Object)
            {
                case BoCreatableObjectType.cot_MenuCreationParams: return new MenuCreationParams();
                default: throw new Exception($"CreateObject - {Object} is not supported");
            }
        }

        /// <summary>Runs the menu as if the user chose it (menu events before and after, and its own action).</summary>
        public void ActivateMenuItem(string MenuUID)
        {
            lock (cmdLock) Menu(MenuUID);
        }

        /// <summary>Opens the system form of the object type on the record with the key.</summary>
        public Form OpenForm(BoFormObjectEnum FormType, string ObjectType, string ObjectKey)
            => Forms.Open(Forms.TypeOf(((int)FormType).ToString()), ObjectKey);

        internal void Print(string text)
        {
            lock (outLock)
            {
                Console.Out.WriteLine(text);
                (capture ?? between).AppendLine(text);
            }
        }

        /// <summary>Calls each handler; a handler's exception is printed and does not stop the others. False when one cancels.</summary>
        bool Raise<T>(T handlers, Func<T, bool> call) where T : Delegate
        {
            bool ok = true;
            if (handlers == null) return ok;
            foreach (T h in handlers.GetInvocationList())
            {
                try { ok &= call(h); }
                catch (Exception e)
                {
                    Print($"[error] {e.Message}");
                    Console.Error.WriteLine(e);
                }
            }
            return ok;
        }

        internal bool RaiseItem(SAPbouiCOM.ItemEvent e) => Raise(ItemEvent, h => { h(e.FormUID, ref e, out var b); return b; });
        internal bool RaiseData(BusinessObjectInfo e) => Raise(FormDataEvent, h => { h(ref e, out var b); return b; });
        bool RaiseMenu(SAPbouiCOM.MenuEvent e) => Raise(MenuEvent, h => { h(ref e, out var b); return b; });
        bool RaiseRightClick(ContextMenuInfo e) => Raise(RightClickEvent, h => { h(ref e, out var b); return b; });
        bool RaiseLayoutKey(LayoutKeyInfo e) => Raise(LayoutKeyEvent, h => { h(ref e, out var b); return b; });
        void RaiseApp(BoAppEventTypes type) => Raise(AppEvent, h => { h(type); return true; });
    }
}
