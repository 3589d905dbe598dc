/*
 * Exercises the partner screen 134: its GUS lookup and its VIES and VAT status buttons, all
 * answered by the registers server that Addon.StartRegisters keeps in a static field. Start turns
 * the VIES and VAT checks on and sets the two GUS lookup flags, then may seed partner K001. All of
 * this runs in the setup action, so the add-on's second start reads it. LookUp types a new K001
 * with an id, presses CT_GUS, runs any extra commands and adds the card. The OCRD row then shows
 * what the lookup filled in.
 */
using System;
using System.IO;
using Xunit;

namespace Premium.Tests
{
    public class PartnerChecksTests
    {
        const string Conf = "UPDATE \"@CT_PR_CONF\" SET U_EnNipGus = @p0, U_EnRegonGus = @p1, U_EnViesCheck = 'Y', U_EnVatCheck = 'Y' WHERE Code = '01'";
        const string Partner = "INSERT INTO OCRD (CardCode, CardName, LicTradNum) VALUES ('K001', 'Orzeł', @p0)";

        static Addon Start(string gusFlag = "U_EnNipGus", string partnerId = null)
        {
            Addon.StartRegisters();
            return Addon.Start(addon =>
            {
                // A gusFlag matching neither name turns both GUS lookups off.
                addon.Execute(Conf, gusFlag == "U_EnNipGus" ? "Y" : "N", gusFlag == "U_EnRegonGus" ? "Y" : "N");
                if (partnerId != null)
                    addon.Execute(Partner, partnerId);
            });
        }

        /// <summary>A new partner K001 with the id, looked up in GUS, then added: returns the text printed.</summary>
        static string LookUp(Addon addon, string id, params string[] then)
        {
            // Items 5 and 41 get K001 and the id before CT_GUS is pressed. The returned text joins
            // the lookup output, the extra commands' output and the output of adding the card.
            var output = addon.Run("open 134", "set 134 5 K001", "set 134 41 " + id, "press 134 CT_GUS");
            return output + addon.Run(then) + addon.Run("press 134 1");
        }

        static object Card(Addon addon, string column) => addon.Scalar($"SELECT {column} FROM OCRD WHERE CardCode = 'K001'");

        [Theory]
        [InlineData("U_EnNipGus", "6260181591")]
        [InlineData("U_EnRegonGus", "183016619")]
        public void LegalEntityFillsTheForm(string flag, string id)
        {
            using (var addon = Start(flag))
            {
                // Both ids must give the same card: the name, the VAT number with the PL prefix
                // added, and the address split over separate columns, with no contact person.
                Assert.Contains("CylaLia Premium: Pobrano dane z GUS.", LookUp(addon, id));
                Assert.Equal("Zakłady Mechaniczne Orzeł Spółka z ograniczoną odpowiedzialnością", Card(addon, "CardName"));
                Assert.Equal("PL6260181591", Card(addon, "LicTradNum"));
                // SQLite's || yields NULL if any part is NULL, so this one comparison also proves
                // all seven columns were filled.
                Assert.Equal("ul. Długa 14 lok. 3|31-041|Kraków|124110220|124110221|biuro@orzel-zm.example|www.orzel-zm.example",
                    Card(addon, "Address || '|' || ZipCode || '|' || City || '|' || Phone1 || '|' || Fax || '|' || E_Mail || '|' || IntrntSite"));
                Assert.Equal(DBNull.Value, Card(addon, "CntctPrsn"));
            }
        }

        [Theory]
        [InlineData("2819093786", "Usługi Remontowe Jan Kowalczyk", "Jan Kowalczyk")]
        [InlineData("2471049745", "Gospodarstwo Rolne Anna Nowicka", "Anna Nowicka")]
        [InlineData("3440268599", "Kancelaria Notarialna Piotr Wiśniewski", "Piotr Wiśniewski")]
        public void NaturalPersonOfEachSiloBecomesTheContactPerson(string nip, string name, string contact)
        {
            using (var addon = Start())
            {
                // For these natural persons the lookup output is not checked. Only the card name
                // and the contact person taken from the returned data are compared.
                LookUp(addon, nip);
                Assert.Equal(name, Card(addon, "CardName"));
                Assert.Equal(contact, Card(addon, "CntctPrsn"));
            }
        }

        [Theory]
        [InlineData("U_EnNipGus", "1234563218", "[status Warning] CylaLia Premium: Brak danych w bazie GUS.")]
        [InlineData("U_EnNipGus", "1234567890", "[status Error] Błędny NIP")]
        [InlineData("U_EnRegonGus", "123456780", "[status Error] Błędny REGON")]
        public void UnknownOrInvalidIdFillsNothing(string flag, string id, string message)
        {
            using (var addon = Start(flag))
            {
                // Each case must print its own message, and the card is still added with CardName
                // NULL, showing the lookup filled nothing.
                Assert.Contains(message, LookUp(addon, id));
                Assert.Equal(DBNull.Value, Card(addon, "CardName"));
            }
        }

        [Theory]
        [InlineData("K7W2P", "CylaLia Premium: Pobrano dane z GUS.", "Zakłady Mechaniczne Orzeł Spółka z ograniczoną odpowiedzialnością")]
        [InlineData("ABCDE", "CylaLia Premium: Błędny kod z obrazka.", null)]
        public void CaptchaMustBeConfirmed(string text, string message, string name)
        {
            // A private copy of registry.json has every "pending": false turned into true, and the
            // server is restarted on it. The finally block restarts the server on the default file
            // and deletes the copy, so later tests see the usual answers.
            var registry = Path.Combine(Path.GetTempPath(), "registry-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(registry, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry.json"))
                .Replace("\"pending\": false", "\"pending\": true"));
            try
            {
                Addon.StartRegisters(registry);
                using (var addon = Addon.Start(setup => setup.Execute(Conf, "Y", "N")))
                {
                    // The text typed into the CT_CAPTCHA form before pressing btnOK decides
                    // whether the data is fetched or the wrong-code message is printed.
                    var output = LookUp(addon, "6260181591", "set CT_CAPTCHA txtCaptcha " + text, "press CT_CAPTCHA btnOK");
                    Assert.Contains(message, output);
                    // Casting name to object lets a null expectation become DBNull.Value, which is
                    // what Scalar returns for a NULL column.
                    Assert.Equal((object)name ?? DBNull.Value, Card(addon, "CardName"));
                }
            }
            finally
            {
                Addon.StartRegisters();
                File.Delete(registry);
            }
        }

        [Fact]
        public void ForeignIdFillsNameAndAddressFromVies()
        {
            using (var addon = Start())
            {
                // An id with a foreign country prefix is looked up in VIES rather than GUS. Name,
                // street, zip code, city and the VAT number are filled from the answer.
                Assert.Contains("CylaLia Premium: Pobrano dane z VIES.", LookUp(addon, "DE293847561"));
                Assert.Equal("Nordlicht Maschinenbau GmbH|Spitalerstraße 9|20095|Hamburg|DE293847561",
                    Card(addon, "CardName || '|' || Address || '|' || ZipCode || '|' || City || '|' || LicTradNum"));
            }
        }

        /// <summary>
        /// The PL id must set U_VatEUStat 'Y' and write one log row. The FR id must print the
        /// unavailable-service error, set 'N' and log nothing.
        /// </summary>
        [Theory]
        [InlineData("PL6260181591", "[message] Kontrahent posiadający NIP PL6260181591 posiada aktywny numer VAT(VIES)", "Y", 1L)]
        [InlineData("FR58417263901", "[status Error] Usługa państwa członkowskiego jest niedostępna", "N", 0L)]
        public void ViesCheckWritesTheEuStatusAndLogs(string id, string message, string status, long logged)
        {
            using (var addon = Start(partnerId: id))
            {
                Assert.Contains(message, addon.Run("open 134 K001", "press 134 CT_VIES"));
                Assert.Equal(status, Card(addon, "U_VatEUStat"));
                Assert.Equal(logged, addon.Scalar("SELECT COUNT(*) FROM \"@CT_WL_Log\""));
                // The single log row must carry the partner, object type '2', statuses 'V' and
                // 'Y', and a request token starting with WAPI.
                Assert.Equal(logged, addon.Scalar("SELECT COUNT(*) FROM \"@CT_WL_Log\" WHERE U_RequestedBP = 'K001' AND U_ObjectType = '2' AND U_AccountStatus = 'V' AND U_VatNipStatus = 'Y' AND U_RequestToken LIKE 'WAPI%'"));
            }
        }

        [Fact]
        public void VatCheckWritesThePlStatusAndLogs()
        {
            using (var addon = Start(partnerId: "6260181591"))
            {
                const string text = "Podmiot o podanym identyfikatorze podatkowym NIP(6260181591) jest zarejestrowany jako podatnik VAT czynny";
                // K001 is stored without a prefix, but the log row must show the NIP as
                // PL6260181591. It must also hold the same text the screen printed.
                Assert.Contains("[message] " + text, addon.Run("open 134 K001", "press 134 CT_VAT"));
                Assert.Equal("Y", Card(addon, "U_VatPLStat"));
                Assert.Equal(text, addon.Scalar("SELECT U_RequestResponse FROM \"@CT_WL_Log\" WHERE U_RequestedBP = 'K001' AND U_RequestedNIP = 'PL6260181591' AND U_VatNipStatus = 'Y'"));
            }
        }
    }
}
