// Stand-in of the SAP Business One UI API (SAPbouiCOM): the client's menu tree, the forms'
// context menus and the menu creation parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM
{
    public class MenuCreationParams
    {
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public string Image { get; set; } = "";
        public int Position { get; set; } = -1;
        public string String { get; set; } = "";
        public BoMenuType Type { get; set; } = BoMenuType.mt_STRING;
        public string UniqueID { get; set; } = "";
    }

    public class MenuItem
    {
        internal MenuItem(Menus root, string uid) { UID = uid; SubMenus = new Menus(root); }
        public string UID { get; }
        public string String { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public Menus SubMenus { get; }
    }

    /// <summary>
    /// A list of menu entries. Item, Exists and RemoveEx look through the whole tree the list
    /// belongs to (the client's menu bar or one form's context menu), as SAP's do.
    /// </summary>
    public class Menus : IEnumerable
    {
        readonly List<MenuItem> list = new List<MenuItem>();
        readonly Menus root;

        internal Menus(Menus root = null) { this.root = root ?? this; }

        internal IEnumerable<MenuItem> All => list.SelectMany(m => new[] { m }.Concat(m.SubMenus.All));

        public MenuItem Item(object Index)
        {
            if (Index is int i) return list[i];
            return root.All.FirstOrDefault(m => m.UID == (string)Index) ?? throw new Exception($"Menu - Menu {Index} not found");
        }

        public bool Exists(string sUID) => root.All.Any(m => m.UID == sUID);

        public MenuItem Add(string UniqueID, string String, BoMenuType Type, int Position)
            => AddEx(new MenuCreationParams { UniqueID = UniqueID, String = String, Type = Type, Position = Position });

        public MenuItem AddEx(MenuCreationParams oParams)
        {
            if (Exists(oParams.UniqueID)) throw new Exception($"Menu - Menu {oParams.UniqueID} already exists");
            var item = new MenuItem(root, oParams.UniqueID) { String = oParams.String, Enabled = oParams.Enabled };
            list.Insert(oParams.Position >= 0 && oParams.Position < list.Count ? oParams.Position : list.Count, item);
            return item;
        }

        public void RemoveEx(string sUID)
        {
            if (!Exists(sUID)) throw new Exception($"Menu - Menu {sUID} not found");
            root.RemoveIn(sUID);
        }

        void RemoveIn(string uid)
        {
            if (list.RemoveAll(m => m.UID == uid) == 0) foreach (var m in list) m.SubMenus.RemoveIn(uid);
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }
}
