/*
 * Loads and saves one trainee enrolment, the SzkolKlienta row keyed by KursantNr, together with
 * its client, training and training type. The constructor fills the fields through Otworz when the
 * id is not empty and then builds a CKlient from KlientID. That KlientID is 0 when nothing was
 * loaded. Zapisz first inserts or updates the Klienci row from cKlient and reads back a new
 * client's id. Only then does it insert or update the SzkolKlienta row, so cKlient and the
 * enrolment fields must be set before the call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;
using KSzkol.mod_klient;


namespace KSzkol.mod_szkol
{
    class CSzkolKlient
    {

        public int TypSzkoleniaID;
        public int KlientID;
        public int FirmaID;
        public decimal Cena;


        /// <summary>
        /// Client record built in the constructor; Zapisz writes its fields to Klienci.
        /// </summary>
        public CKlient cKlient;
        
        public string KursantNr = "";
        public string Nazwisko = "";
        public string Imie = "";
        public string Firma = "";
        public string SzkolenieNr = "";
        public DateTime DataWaznosci = DateTime.Today;
        public string Rodzaj = "";
        

        public CSzkolKlient(string id)
        {
            KursantNr = id;

            // With an empty id only KursantNr is set, and cKlient is built for KlientID 0, which
            // Zapisz treats as a new client.
            if (id != "") Otworz(id);
            cKlient = new CKlient(KlientID);
        }

        private void Otworz(string id)
        {

            // The outer join to Klienci does not add unmatched clients, because the WHERE on
            // SzkolKlienta.KursantNr keeps only rows with an enrolment; DataWaznosci is the latest
            // DateKon in each group.
            string sql = @"SELECT     Szkolenia.TypSzkoleniaID, Klienci.KlientID, SzkolKlienta.KursantNr,SzkolKlienta.SzkolenieNr,SzkolKlienta.Cena, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma,Klienci.FirmaID, MAX(Szkolenia.DateKon) AS DataWaznosci, TypSzkolenia.Nazwa AS Rodzaj
FROM            Szkolenia INNER JOIN
                         SzkolKlienta ON Szkolenia.SzkolenieNr = SzkolKlienta.SzkolenieNr INNER JOIN
                         TypSzkolenia ON Szkolenia.TypSzkoleniaID = TypSzkolenia.TypSzkoleniaID RIGHT OUTER JOIN
                         Klienci ON SzkolKlienta.KlientID = Klienci.KlientID
WHERE           SzkolKlienta.KursantNr=@id
GROUP BY Szkolenia.TypSzkoleniaID, Klienci.KlientID, SzkolKlienta.KursantNr, SzkolKlienta.SzkolenieNr, SzkolKlienta.Cena,Klienci.Nazwisko, Klienci.Imie, Klienci.Firma, Klienci.FirmaID,TypSzkolenia.Nazwa";

            Command c = new Command(sql);
            
            c.AddParameter("@id", 15, id);
            DataTable dt = Basic.ExecuteDataTable2(c);
            // Expects a match: no row makes Rows[0] throw, and a NULL in any cast column, such as
            // Cena, throws on the direct cast.
            TypSzkoleniaID = (int)dt.Rows[0]["TypSzkoleniaID"];
            KlientID = (int)dt.Rows[0]["KlientID"];
            
            Cena = (decimal)dt.Rows[0]["Cena"];
            FirmaID = (int)dt.Rows[0]["FirmaID"];



            KursantNr = dt.Rows[0]["KursantNr"].ToString();
            Nazwisko = dt.Rows[0]["Nazwisko"].ToString();
            Imie = dt.Rows[0]["Imie"].ToString();
            Firma = dt.Rows[0]["Firma"].ToString();
            SzkolenieNr = dt.Rows[0]["SzkolenieNr"].ToString();
            // MAX(DateKon) comes back as a date, whatever the culture.
            DataWaznosci = Convert.ToDateTime(dt.Rows[0]["DataWaznosci"]);
            Rodzaj = dt.Rows[0]["Rodzaj"].ToString();



        }

        /// <summary>
        /// Follows SzkolenieNr to its training, the training's type, and that type's TypNumOsobID
        /// to the TypNumeracji name; "" when there is no result.
        /// </summary>
        public static string GetTyp(string nr)
        {
            string sql = "select TypNumeracji.Nazwa from TypNumeracji \r\njoin TypSzkolenia on TypNumeracji.TypID=TypSzkolenia.TypNumOsobID\r\njoin Szkolenia on TypSzkolenia.TypSzkoleniaID=Szkolenia.TypSzkoleniaID\r\nwhere Szkolenia.SzkolenieNr=@nr";
            Command c = new Command(sql);
            c.AddParameter("@nr", SqlDbType.NVarChar, nr);
            object res = Basic.ExecuteScalar(c);
            if (res != null) return res.ToString();
            else return "";
        }

        
        public void Zapisz(bool nowy)
        {
            string sql = "";
            // KlientID 0 marks a client not yet stored, so an INSERT is built instead of an
            // UPDATE.
            if (cKlient.KlientID == 0)
            {
                sql = @"INSERT INTO [Klienci]
([Nazwisko],[Imie],[Firma],[Adres],[Telefon],[TelefonKom],[GG],[Email],[DataUr],[MiejsceUr],[WojewodztwoUr],[Uwagi],[FirmaID])
VALUES(@Nazwisko, @Imie,@Firma,@Adres,@Telefon,@TelefonKom,@GG,@Email,@DataUr,@MiejsceUr,@WojewodztwoUr,@Uwagi,@FirmaID)";
            }
            else
            {
                sql = @"UPDATE [Klienci] SET
Nazwisko=@Nazwisko, Imie =@Imie, Firma=@Firma, Adres=@Adres, Telefon=@Telefon, TelefonKom=@TelefonKom, GG=@GG, Email=@Email, 
DataUr=@DataUr, MiejsceUr=@MiejsceUr, WojewodztwoUr=@WojewodztwoUr, Uwagi=@Uwagi, FirmaID=@FirmaID
WHERE KlientID = @KlientID ";
            }
            Command c = new Command(sql);

            c.AddParameter("@Nazwisko", SqlDbType.NVarChar, cKlient.Nazwisko);
            c.AddParameter("@Imie", SqlDbType.NVarChar, cKlient.Imie);
            c.AddParameter("@Firma", SqlDbType.NVarChar, cKlient.Firma);
            c.AddParameter("@Adres", SqlDbType.NVarChar, cKlient.Adres);
            c.AddParameter("@Telefon", SqlDbType.NVarChar, cKlient.Telefon);
            c.AddParameter("@TelefonKom", SqlDbType.NVarChar, cKlient.TelefonKom);
            c.AddParameter("@GG", SqlDbType.NVarChar, cKlient.GG);
            c.AddParameter("@Email", SqlDbType.NVarChar, cKlient.Email);
            c.AddParameter("@DataUr", SqlDbType.DateTime, cKlient.DataUr);
            c.AddParameter("@MiejsceUr", SqlDbType.NVarChar, cKlient.MiejsceUr);
            c.AddParameter("@WojewodztwoUr", SqlDbType.NVarChar, cKlient.WojewodztwoUr);
            c.AddParameter("@Uwagi", SqlDbType.NVarChar, cKlient.Uwagi);
            c.AddParameter("@FirmaID", SqlDbType.Int, cKlient.FirmaID);

            // Added for both statements; only the UPDATE refers to it.
            c.AddParameter("@KlientID", SqlDbType.Int, cKlient.KlientID);

            Basic.ExecuteNonQuery(c);

            if (cKlient.KlientID == 0)
            {
                // The new client's id is taken as the highest KlientID with the same surname. If
                // none is found, the method returns without writing the enrolment.
                sql = "SELECT MAX(KlientID) FROM Klienci WHERE ([Nazwisko] = @Nazwisko)";
                c = new Command(sql);
                c.AddParameter("@Nazwisko", SqlDbType.NVarChar, cKlient.Nazwisko);
                object myid = Basic.ExecuteScalar(c);
                if (myid != null && (int)myid != 0)
                {
                    cKlient.KlientID = (int)myid;
                }
                else
                    return;
            }

            // nowy inserts a new enrolment; otherwise the row with this KursantNr is updated and
            // can be moved to another training, client or price.
            if (nowy)
            {
                sql = @"insert into SzkolKlienta (KursantNr, SzkolenieNr, KlientID, Cena)
Values(@KursantNr, @SzkolenieNr, @KlientID, @Cena)";
            }
            else
            {
                sql = @"update SzkolKlienta set SzkolenieNr=@SzkolenieNr, KlientID=@KlientID, Cena=@Cena
where KursantNr=@KursantNr";
            }

            c = new Command(sql);
            c.AddParameter("@KursantNr", SqlDbType.NVarChar, KursantNr);
            c.AddParameter("@SzkolenieNr", SqlDbType.NVarChar, SzkolenieNr);
            c.AddParameter("@KlientID", SqlDbType.Int, cKlient.KlientID);
            c.AddParameter("@Cena", SqlDbType.Decimal, Cena);
            Basic.ExecuteNonQuery(c);
        }

    }
}
