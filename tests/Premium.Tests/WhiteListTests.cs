/*
 * Each test starts the registers and an add-on holding one partner, K001, with the given tax id,
 * the VIES-on-add switch and the MF API address. Tests then add a delivery on form 140 or an
 * invoice on form 141 through script commands and read the results from OPCH and @CT_WL_Log. Other
 * tests resolve WhiteListService from the Ninject kernel and check single accounts. The amount
 * threshold comes from the configuration default, 15000.
 */
using Ninject;
using Premium.Data.Enumerations;
using Premium.Data.Structs;
using Premium.Services;
using Xunit;

namespace Premium.Tests
{
    public class WhiteListTests
    {
        const string Partner = "INSERT INTO OCRD (CardCode, CardName, LicTradNum) VALUES ('K001', 'Orzeł', @p0)";
        const string Conf = "UPDATE \"@CT_PR_CONF\" SET U_EnAuViesWz = @p0, U_CT_WM_MFAPI_Addr = @p1 WHERE Code = '01'";

        /// <summary>
        /// The address defaults to Addon.RegistersPrefix. A test passes another address to reach a
        /// service that does not answer.
        /// </summary>
        static Addon Start(string nip, string vies = "Y", string address = Addon.RegistersPrefix)
        {
            Addon.StartRegisters();
            return Addon.Start(addon =>
            {
                addon.Execute(Partner, nip);
                addon.Execute(Conf, vies, address);
            });
        }

        static string AddInvoice(Addon addon, string total)
        {
            // Returns the script output. Callers read results from OPCH entry 1, the first invoice
            // in a fresh database.
            return addon.Run("open 141", "set 141 4 K001", "set 141 DocTotal " + total, "press 141 1");
        }

        [Fact]
        public void DeliveryAddRunsViesCheckWhenSwitchedOn()
        {
            // With the switch on, adding the delivery logs a check under object type 15 with the
            // tax id as stored and status Y.
            using (var addon = Start("PL6260181591"))
            {
                addon.Run("open 140", "set 140 4 K001", "set 140 38 ItemCode 1 A1", "press 140 1");
                Assert.Equal("PL6260181591", addon.Scalar("SELECT U_RequestedNIP FROM \"@CT_WL_Log\" WHERE U_ObjectType = '15'"));
                Assert.Equal("Y", addon.Scalar("SELECT U_VatNipStatus FROM \"@CT_WL_Log\" WHERE U_ObjectType = '15'"));
            }
            // With the switch off, no log row is written at all.
            using (var addon = Start("PL6260181591", vies: "N"))
            {
                addon.Run("open 140", "set 140 4 K001", "set 140 38 ItemCode 1 A1", "press 140 1");
                Assert.Equal(0L, addon.Scalar("SELECT COUNT(*) FROM \"@CT_WL_Log\""));
            }
        }

        [Fact]
        public void ViesInputWithoutCheckIsBuiltUnchecked()
        {
            using (var addon = Start("PL6260181591"))
            {
                addon.Run("open 140", "set 140 4 K001");
                // Passing false builds the input from the open form without checking, so Result
                // stays "N".
                var input = Premium.Utilities.WhiteListUtility.GetViesInput(addon.Kernel, addon.App.Forms.GetForm("140", 0).UniqueID, false);
                Assert.Equal("K001", input.RequestedCardCode);
                Assert.Equal("N", input.Result);
            }
        }

        [Fact]
        public void PurchaseInvoiceOfActiveTaxpayerIsCheckedAndMarked()
        {
            using (var addon = Start("PL6260181591"))
            {
                AddInvoice(addon, "20000");
                Assert.Equal("Czynny", addon.Scalar("SELECT U_CT_WL_Result FROM OPCH WHERE DocEntry = 1"));
                // The invoice keeps the DocEntry of its log row, which links it to the check.
                Assert.Equal(addon.Scalar("SELECT DocEntry FROM \"@CT_WL_Log\" WHERE U_ObjectType = '18'"), addon.Scalar("SELECT U_CT_WL_Entry FROM OPCH WHERE DocEntry = 1"));
                Assert.NotNull(addon.Scalar("SELECT U_CT_WL_Date FROM OPCH WHERE DocEntry = 1"));
            }
        }

        [Theory]
        [InlineData("1234563218", "15000", "Nie figuruje w wykazie podmiotów zarejestrowanych jako podatnicy VAT")]
        [InlineData("6711777743", "15000", "Zwolniony")]
        public void InvoiceResultFollowsTheWhiteList(string nip, string total, string result)
        {
            using (var addon = Start(nip))
            {
                AddInvoice(addon, total);
                Assert.Equal(result, addon.Scalar("SELECT U_CT_WL_Result FROM OPCH WHERE DocEntry = 1"));
            }
        }

        [Fact]
        public void InvoiceBelowTheAmountIsNotChecked()
        {
            using (var addon = Start("6260181591"))
            {
                AddInvoice(addon, "14999.99");
                Assert.Equal(0L, addon.Scalar("SELECT COUNT(*) FROM \"@CT_WL_Log\""));
                // 14999.99 is just below 15000, so nothing is logged and the result field stays
                // NULL. IS NULL returns 1, read as a long.
                Assert.Equal(1L, addon.Scalar("SELECT U_CT_WL_Result IS NULL FROM OPCH WHERE DocEntry = 1"));
            }
        }

        [Fact]
        public void UnreachableServiceLeavesTheInvoiceUnverified()
        {
            // Nothing answers at this address, so the invoice is marked "Weryfikacja niemożliwa"
            // instead of failing the add.
            using (var addon = Start("6260181591", address: "http://127.0.0.1:9/"))
            {
                AddInvoice(addon, "20000");
                Assert.Equal("Weryfikacja niemożliwa", addon.Scalar("SELECT U_CT_WL_Result FROM OPCH WHERE DocEntry = 1"));
            }
        }

        [Fact]
        public void AccountIsCheckedAgainstTheSubjectsAccounts()
        {
            using (var addon = Start("6260181591"))
            {
                var service = addon.Kernel.Get<WhiteListService>();
                // The local function keeps only the enum from the result, with the tax id and
                // today's date fixed.
                WhiteListEnum Check(string account) => service.CheckOneAccount(new WhiteListInput { TaxID = "6260181591", Account = account, VDate = System.DateTime.Today }).WhiteListEnum;

                // The subject's own account passes and a different 26-digit account is a mismatch.
                // 25 digits fail on length, and the own account with its last digit changed fails
                // as Format.
                Assert.Equal(WhiteListEnum.WynikPozytywny, Check("66102010263186091390996030"));
                Assert.Equal(WhiteListEnum.KontoNiezgodne, Check("80102010262319487574911862"));
                Assert.Equal(WhiteListEnum.KontoMaNieprawidlowaDlugosc, Check("6610201026318609139099603"));
                Assert.Equal(WhiteListEnum.Format, Check("66102010263186091390996031"));
            }
        }

        [Fact]
        public void RequestLimitIsReported()
        {
            using (var addon = Start("9887180337"))
            {
                // An empty account with this tax id yields LimitExceed from the service.
                var result = addon.Kernel.Get<WhiteListService>().CheckOneAccount(new WhiteListInput { TaxID = "9887180337", Account = "", VDate = System.DateTime.Today });
                Assert.Equal(WhiteListEnum.LimitExceed, result.WhiteListEnum);
            }
        }
    }
}
