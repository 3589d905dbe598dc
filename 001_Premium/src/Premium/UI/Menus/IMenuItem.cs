/*
 * Describes a menu entry through settable properties, including a SAPbouiCOM menu type, plus a
 * read-only creation-parameters object.
 */
namespace Premium.UI.Menus {
    using SAPbouiCOM;

    public interface IMenuItem {
        bool Checked { get; set; }

        bool Enabled { get; set; }

        string Image { get; set; }

        int Position { get; set; }

        string String { get; set; }

        BoMenuType Type { get; set; }

        string UniqueID { get; set; }

        MenuCreationParams MenuParameters { get; }
    }
}
