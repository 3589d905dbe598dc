/*
 * Builds the add-on's menu entries as wrappers around SAP Business One UI menu creation
 * parameters. MenuBuilder returns lists of MenuItem. The first two lists are empty, and the third
 * is filled according to flags on PremiumConf. Each MenuItem creates its own MenuCreationParams
 * through the application and forwards most properties to it, but keeps the parent menu path in
 * ServiceSubMenus on the wrapper. Callers own the returned items and release the COM object by
 * disposing them.
 */
using Premium.Data.Structs;
using System;
using System.Collections.Generic;

namespace Premium.UI.Menus
{
    public static class MenuBuilder
    {
        /// <summary>
        /// Holds a single ID equal to DocSeriesID, written as a literal, so changing DocSeriesID
        /// does not update this list.
        /// </summary>
        public static readonly List<string> MenuLicRequired = new List<string>()
        {
            "P_M_DS"
        };

        public static string LicMenuID = "P_M_Lic";
        public static string DocSeriesID = "P_M_DS";
        public static string TaxActiveID = "T_A_N";

        public static IEnumerable<MenuItem> BuildFirstMenuItems(SAPbouiCOM.Application app)
        {
            return new List<MenuItem>();
        }

        public static IEnumerable<MenuItem> BuildSecondMenuItems(SAPbouiCOM.Application app)
        {
            return new List<MenuItem>();
        }

        /// <summary>
        /// Returns one to three items: the license entry always, the numbering-series entry only
        /// when EnCpSeries is true, and the tax entry only when both EnVatCheck and EnViesCheck are
        /// true. For example, EnCpSeries false with both checks true yields the license and tax
        /// items. premiumConf must not be null, because its flags are read directly.
        /// </summary>
        public static IEnumerable<MenuItem> BuildThirdMenuItems(SAPbouiCOM.Application app, PremiumConf premiumConf)
        {
            List<MenuItem> menu = new List<MenuItem>();

            // Each MenuItem allocates a COM MenuCreationParams when it is constructed, so every
            // returned item needs disposing.
            menu.Add(new MenuItem(app)
            {
                Type = SAPbouiCOM.BoMenuType.mt_STRING,
                UniqueID = LicMenuID,
                String = "Licencje Premium",
                Position = 1,
                ServiceSubMenus = new string[] { "3328", "43524", "8208" },
                Enabled = true
            });

            if (premiumConf.EnCpSeries)
            {
                menu.Add(new MenuItem(app)
                {
                    Type = SAPbouiCOM.BoMenuType.mt_STRING,
                    UniqueID = DocSeriesID,
                    String = "Zakładanie serii numeracyjnych",
                    Position = 2,
                    ServiceSubMenus = new string[] { "3328", "8704", "13062" },
                    Enabled = true
                });
            }

            // This item uses Position 1, as the license item does, but its ServiceSubMenus gives a
            // different parent path.
            if (premiumConf.EnVatCheck && premiumConf.EnViesCheck)
                menu.Add(new MenuItem(app)
                {
                    Type = SAPbouiCOM.BoMenuType.mt_STRING,
                    UniqueID = TaxActiveID,
                    String = "Czynny podatnik VAT",
                    Position = 1,
                    ServiceSubMenus = new string[] { "3328", "8704", "43549" },
                    Enabled = true
                });

            return menu;
        }
    }

    /// <summary>
    /// Wraps one MenuCreationParams. Every property except ServiceSubMenus reads and writes that
    /// COM object directly, so the values set here are the ones exposed through MenuParameters.
    /// </summary>
    public class MenuItem : IMenuItem, IDisposable
    {
        SAPbouiCOM.MenuCreationParams menuParameters;

        private string[] serviceSubMenus;

        public MenuItem(SAPbouiCOM.Application app)
        {
            this.menuParameters = app.CreateObject(SAPbouiCOM.BoCreatableObjectType.cot_MenuCreationParams) as SAPbouiCOM.MenuCreationParams;
        }

        /// <summary>
        /// Releases the wrapped COM object. After this, the forwarding properties and
        /// MenuParameters must not be used, because they all reach into the released object.
        /// </summary>
        public void Dispose()
        {
            Premium.Utilities.SAP.Memory.ReleaseComObject(this.menuParameters);
        }

        public bool Checked
        {
            get
            {
                return this.menuParameters.Checked;
            }
            set
            {
                this.menuParameters.Checked = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.menuParameters.Enabled;
            }
            set
            {
                this.menuParameters.Enabled = value;
            }
        }

        public string Image
        {
            get
            {
                return this.menuParameters.Image;
            }
            set
            {
                this.menuParameters.Image = value;
            }
        }

        public int Position
        {
            get
            {
                return this.menuParameters.Position;
            }
            set
            {
                this.menuParameters.Position = value;
            }
        }

        /// <summary>
        /// Stored only on the wrapper and not in MenuCreationParams, so code that adds the menu has
        /// to read it separately from MenuParameters.
        /// </summary>
        public string[] ServiceSubMenus
        {
            get
            {
                return serviceSubMenus;
            }
            set
            {
                serviceSubMenus = value;
            }
        }

        public string String
        {
            get
            {
                return this.menuParameters.String;
            }
            set
            {
                this.menuParameters.String = value;
            }
        }

        public SAPbouiCOM.BoMenuType Type
        {
            get
            {
                return this.menuParameters.Type;
            }
            set
            {
                this.menuParameters.Type = value;
            }
        }

        public string UniqueID
        {
            get
            {
                return this.menuParameters.UniqueID;
            }
            set
            {
                this.menuParameters.UniqueID = value;
            }
        }

        /// <summary>
        /// Exposes the COM object itself, which lives only as long as the wrapper is not disposed.
        /// </summary>
        public SAPbouiCOM.MenuCreationParams MenuParameters
        {
            get
            {
                return this.menuParameters;
            }
        }
    }
}
