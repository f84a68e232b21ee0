/*
 * Stores certificate templates as binary Word documents in the Swiadectwa table and produces
 * certificates from them. Import reads a file into the table and Export writes stored bytes back
 * to disk. ZaladujSwiadectwo picks a training's template and either exports it to the shared
 * docFile path or opens it in the HTML editor. Replace fills the placeholders in docFile from
 * PodmienDane through Word automation, and Drukuj opens a file as a new Word document and prints
 * it. Each Word method starts its own Word instance and quits it before returning. Failures are
 * shown in a message box and returned as false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using LORBEVIO;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Threading;

namespace KSzkol.mod_swiadectwa
{
    public class CSwiadectwa
    {
        /// <summary>
        /// Shared working path next to the executable. ZaladujSwiadectwo exports templates here and
        /// Replace(resultFile) reads from here, so each call overwrites the previous template.
        /// </summary>
        public static string docFile = System.Windows.Forms.Application.StartupPath + @"\temp.doc";

        /// <summary>
        /// Result of ZaladujSwiadectwo: brak means nothing was loaded, html means the template
        /// opened in the HTML editor, and dok means a Word file was exported to docFile.
        /// </summary>
        public enum RodzajSwia
        {
            brak,
            html,
            dok
        };
        #region func
        /// <summary>
        /// Asks the user for confirmation, then removes the row. Returns true only when a row was
        /// affected; answering No returns false with no database call.
        /// </summary>
        public static bool Usun(int SwiadectwoID)
        {
            if (MessageBox.Show("Czy jesteś pewien, że chcesz usunąć zaznaczoną pozycję?",
                "Uwaga", System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No) return false;
            int res = 0;
            // A hard delete is tried first. If it throws, the row is kept and only marked inactive
            // instead.
            try
            {
                Command cmd = new Command("DELETE FROM Swiadectwa WHERE SwiadectwoID = @SwiadectwoID");
                cmd.AddParameter("@SwiadectwoID", System.Data.SqlDbType.Int, SwiadectwoID);

                res = DataBase.Basic.ExecuteNonQuery(cmd);
            }
            catch (Exception)
            {
                // This fallback has no catch, so an exception here propagates to the caller.
                Command cmd = new Command("UPDATE [Swiadectwa] SET Active = 0 WHERE SwiadectwoID = @SwiadectwoID");
                cmd.AddParameter("@SwiadectwoID", System.Data.SqlDbType.Int, SwiadectwoID);

                res = DataBase.Basic.ExecuteNonQuery(cmd);
            }
            if (res > 0) return true;
            else return false;
        }

        /// <summary>
        /// Overwrites pathFile with the DocFile bytes of the given row. Returns false with a
        /// message when an existing file cannot be deleted or when the read or write fails.
        /// </summary>
        public static bool Export(int SwiadectwoID, string pathFile)
        {
            // The old file is deleted first so that a file locked by another program is reported
            // with a specific message rather than a generic one.
            if (File.Exists(pathFile))
            {
                try
                {
                    File.Delete(pathFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie można usunąć pliku tymczasowego:\r\n" + pathFile +
                        "\r\nNajprawdopodobniej jest on używany przez inny program.\r\nSzczegóły błędu:\r\n\r\n:" + ex.ToString());
                    return false;
                }
            }

            try
            {
                Command cmd = new Command("select DocFile from Swiadectwa WHERE SwiadectwoID = @SwiadectwoID");
                cmd.AddParameter("@SwiadectwoID", System.Data.SqlDbType.Int, SwiadectwoID);

                // A row with no DocFile, or no matching row, makes this cast or the Length access
                // below throw, which the catch turns into false.
                byte[] doc = (byte[])DataBase.Basic.ExecuteScalar(cmd);
                using (FileStream fs = new FileStream(pathFile, System.IO.FileMode.Create))
                    fs.Write(doc, 0, doc.Length);

                // When the print setting is "XDoc", the same bytes are also written to the path
                // with "x" appended, for example temp.doc becomes temp.docx. With any other
                // setting the second write recreates pathFile with identical content.
                if (Settings.Main.Drukuj == "XDoc")
                    pathFile += "x";

                using (FileStream fs = new FileStream(pathFile, System.IO.FileMode.Create))
                    fs.Write(doc, 0, doc.Length);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Saves a file's bytes as a template. SwiadectwoID 0 inserts a new row; any other value
        /// updates that row. Returns true only when exactly one row was affected.
        /// </summary>
        public static bool Import(int SwiadectwoID, string pathFile, string nazwa)
        {
            try
            {
                if (!File.Exists(pathFile))
                {
                    MessageBox.Show("Podany plik nie istnieje!");
                    return false;
                }

                // The whole file is read into memory in a single Read call sized to the file
                // length.
                FileStream fs = new FileStream(pathFile, System.IO.FileMode.Open, FileAccess.Read);
                byte[] doc = new byte[fs.Length];
                fs.Read(doc, 0, doc.Length);
                fs.Close();

                #region сохранение в БД
                string sSql;

                if (SwiadectwoID == 0)
                {
                    sSql = "INSERT INTO Swiadectwa (Nazwa, HTML, DocFile) \r\n                    VALUES (@Nazwa, @HTML, @DocFile)";
                }
                else
                {
                    sSql = "UPDATE [Swiadectwa] SET Nazwa = @Nazwa, HTML = @HTML, \r\n                    DocFile = @DocFile  WHERE SwiadectwoID = @SwiadectwoID";
                }

                Command cmd = new Command(sSql);
                cmd.AddParameter("@SwiadectwoID", System.Data.SqlDbType.Int, SwiadectwoID);
                cmd.AddParameter("Nazwa", 255, nazwa);
                // The HTML column receives the source file path, not the file content.
                cmd.AddParameter("HTML", System.Data.SqlDbType.NVarChar, pathFile);


                // The binary parameter type depends on the backend: VarBinary for the CMsSQL
                // connection and Image for any other.
                if (DataBase.Basic is CMsSQL)
                    cmd.AddParameter("DocFile", System.Data.SqlDbType.VarBinary, doc);
                else
                    cmd.AddParameter("DocFile", System.Data.SqlDbType.Image, doc);

                if (DataBase.Basic.ExecuteNonQuery(cmd) == 1)
                    return true;
                else
                    return false;
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Opens pathFile as the template of a new Word document, prints one collated copy to the
        /// default printer, and waits until Word's background printing finishes before closing
        /// Word.
        /// </summary>
        public static bool Drukuj(string pathFile, string nr, string nrk)
        {
            // Passed as SaveChanges to Close and Quit, so Word exits without saving the generated
            // document.
            object oMissing = false;
            object oOriginalFormat = Missing.Value, oRouteDocument = Missing.Value;

            Microsoft.Office.Interop.Word.Application oWord = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document oWordDoc = new Microsoft.Office.Interop.Word.Document();
            try
            {
                object sourceDocPath = pathFile;
                object readOnly = false;
                object isVisible = true;

                // Documents.Add creates a new unsaved document based on pathFile, so the source
                // file is not opened for editing.
                oWordDoc = oWord.Documents.Add(ref sourceDocPath, ref readOnly, ref readOnly, ref isVisible);
                oWordDoc.Activate();

                object Background = false, Append = Missing.Value,
                        Range = Missing.Value, OutputFileName = Missing.Value,
                        From = Missing.Value, To = Missing.Value,
                        Item = Missing.Value, Copies = 1,
                        Pages = Missing.Value, PageType = Missing.Value,
                        PrintToFile = false, Collate = true,
                        ActivePrinterMacGX = Missing.Value, ManualDuplexPrint = Missing.Value,
                        PrintZoomColumn = Missing.Value, PrintZoomRow = Missing.Value,
                        PrintZoomPaperWidth = Missing.Value, PrintZoomPaperHeight = Missing.Value;

                #region обработка номера документа для pdf файла
                // Builds a file-system-safe name from the two numbers. For example, nr "12/2023"
                // and nrk "3/1" give "12_2023-3-1".
                nr = nr.Replace("/", "_");
                nrk = nrk.Replace("/", "-");
                nr = nr + "-" + nrk;

                if (!Directory.Exists(System.Windows.Forms.Application.StartupPath + @"\DocBackup"))
                    Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + @"\DocBackup");

                bool udalos = false;
                int done = 0;
                // Length of the base name. Each retry cuts the previous "(n)" suffix at this
                // position before adding the next one.
                int yrez = nr.Length;
                while (!udalos)
                {
                    if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\DocBackup\" + nr + ".pdf"))
                    {
                        udalos = false;
                        // Trace: if "12_2023-3-1.pdf" exists, the name becomes "12_2023-3-1(1)";
                        // if that exists too, 3 characters at the base length are removed and
                        // "(2)" is appended.
                        if (done > 0) nr = nr.Remove(yrez, 3);
                        done++;
                        nr = String.Format("{0}({1})", nr, done);
                    }
                    else
                    {
                        udalos = true;
                    }
                }
                #endregion

                // Background is false, and the loop below also polls the status, so the document
                // is not closed while a print job is still spooling.
                oWordDoc.PrintOut(ref Background, ref Append, ref Range,
                    ref OutputFileName, ref From, ref To,
                    ref Item, ref Copies, ref Pages, ref PageType,
                    ref PrintToFile, ref Collate, ref ActivePrinterMacGX, ref ManualDuplexPrint,
                    ref PrintZoomColumn, ref PrintZoomRow, ref PrintZoomPaperWidth, ref PrintZoomPaperHeight);

                while (oWord.BackgroundPrintingStatus > 0)
                {
                    Thread.Sleep(250);
                }

                // Close comes before Quit so that Word has no open document when it exits.
                oWordDoc.Close(ref oMissing, ref oOriginalFormat, ref oRouteDocument);
                oWord.Quit(ref oMissing, ref oOriginalFormat, ref oRouteDocument);
                return true;
            }
            catch (Exception ex)
            {
                // Word may already be unusable here, so cleanup errors are swallowed and only the
                // original exception is shown.
                try
                {
                    oWordDoc.Close(ref oMissing, ref oOriginalFormat, ref oRouteDocument);
                    oWord.Quit(ref oMissing, ref oOriginalFormat, ref oRouteDocument);
                }
                catch{}
                MessageBox.Show("Drukowanie nie powiodło się z powodu:\r\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fills the template in docFile with the current certificate data and saves it as
        /// resultFile. All dates are formatted as dd.MM.yyyy.
        /// </summary>
        public static bool Replace(string resultFile)
        {
            // Each entry is a pair: index 0 is the placeholder text in the template and index 1 is
            // its replacement value.
            string[][] strReplace = 
                {
                    new string[] { "{SZKOLENIENR}", PodmienDane.SzkolenieNr },
                    new string[] { "{NAZWASZKOLENIA}", PodmienDane.NazwaSzkolenia },
                    new string[] { "{FIRMA_SZKOL}", PodmienDane.Firma },
                    new string[] { "{DATA_ROZ}", PodmienDane.DataS.ToString("dd.MM.yyyy") },
                    new string[] { "{DATA_KON}", PodmienDane.DataE.ToString("dd.MM.yyyy") },
                    new string[] { "{DATA_WYS}", PodmienDane.DataWys.ToString("dd.MM.yyyy") }, 
                    new string[] { "{DATA_WAZ}", PodmienDane.DataKon.ToString("dd.MM.yyyy") },
                    new string[] { "{KURSANTNR}", PodmienDane.KursantNr },
                    new string[] { "{IMIE}", PodmienDane.Imie },
                    new string[] { "{NAZWISKO}", PodmienDane.Nazwisko },
                    new string[] { "{FIRMA_KLIENTA}", PodmienDane.FirmaKlienta },
                    new string[] { "{DATA_UR}", PodmienDane.DataUr.ToString("dd.MM.yyyy") },
                    new string[] { "{MIEJSCE_UR}", PodmienDane.MiejsceUr },
                    new string[] { "{WOJEWODZTWO_UR}", PodmienDane.WojewodztwoUr }, 
                };
            return Replace(docFile, resultFile, strReplace);
        }

        /// <summary>
        /// Opens sourseFile in a new Word instance, replaces every placeholder pair, and saves the
        /// document as resultFile. The source file is left as it was.
        /// </summary>
        public static bool Replace(string sourseFile, string resultFile, string[][] strReplace)
        {
            Microsoft.Office.Interop.Word.Application wordapp = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document document = new Microsoft.Office.Interop.Word.Document();

            object saveChanges = false;
            object originalFormat = System.Reflection.Missing.Value;
            object routeDocument = System.Reflection.Missing.Value;

            try
            {
                object File = sourseFile;
                object missing = System.Reflection.Missing.Value;
                object readOnly = false;
                object missing2 = System.Reflection.Missing.Value;

                document = wordapp.Documents.Open(ref File, ref missing2, ref missing2, ref missing2, ref missing2,
                        ref missing2, ref missing2, ref missing2, ref missing2, ref missing2, ref missing2, ref missing2, 
                        ref missing2, ref missing2, ref missing2, ref missing2);

                //В документе замена ключевых слов
                for (int i = 0; i < strReplace.Length; i++)
                {
                    // StoryRanges covers the main text and the separate stories such as headers,
                    // footers and text boxes, which a Find on the main body alone would skip.
                    foreach (Microsoft.Office.Interop.Word.Range tmpRange in document.StoryRanges)
                    {
                        tmpRange.Find.Text = strReplace[i][0];
                        tmpRange.Find.Replacement.Text = strReplace[i][1];
                        // Each pair is searched with replace-all, so every occurrence in every
                        // story is replaced, not just the first.
                        tmpRange.Find.Wrap = WdFindWrap.wdFindContinue;

                        object replaceAll = Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;
                        tmpRange.Find.Execute(ref missing,
                                              ref missing, ref missing, ref missing, ref missing,
                                              ref missing, ref missing, ref missing, ref missing,
                                              ref missing, ref replaceAll, ref missing, ref missing,
                                              ref missing, ref missing);
                    }
                }

                object writeFile = resultFile;
                document.SaveAs(ref writeFile, ref missing2, ref missing2, ref missing2, ref missing2,
                        ref missing2, ref missing2, ref missing2, ref missing2, ref missing2, ref missing2, 
                            ref missing2, ref missing2, ref missing2, ref missing2, ref missing2);

                // readOnly (false) is passed here as SaveChanges. The content is already saved to
                // resultFile, so nothing is written again on close.
                document.Close(ref readOnly, ref missing2, ref missing2);

                wordapp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    document.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                    wordapp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                }
                catch { }
                MessageBox.Show("Zapisanie kopi drukowanego pliku nie powiodło się z powodu:\r\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Looks up the template linked to a training by its number. A stored Word file is exported
        /// to docFile and returns dok. Otherwise the HTML editor is shown and the template is
        /// loaded into it by ID, returning html on success.
        /// </summary>
        public static RodzajSwia ZaladujSwiadectwo(string SzkolenieNr, Form MdiParent)
        {
            // The LEFT OUTER JOIN returns a row for any existing training, with null template
            // columns when no template is linked.
            Command cmd = new Command(@"SELECT Swiadectwa.SwiadectwoID, Swiadectwa.DocFile
FROM         Szkolenia LEFT OUTER JOIN
                      Swiadectwa ON Szkolenia.SwiadectwoID1 = Swiadectwa.SwiadectwoID
WHERE     (Szkolenia.SzkolenieNr = @SzkolenieNr)");
            cmd.AddParameter("@SzkolenieNr", System.Data.SqlDbType.NVarChar, SzkolenieNr);
            DataTable dt = DataBase.Basic.ExecuteDataTable2(cmd);

            // No row means no training has this number.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Plik formatki nie został ustawiony poprawnie.\r\nUstaw poprawną ścieżkę dostępu do formatki w menu Narzędzia -> Rodzaj szkolenia");
                return RodzajSwia.brak;
            }

            DataRow dr1 = dt.Rows[0];
            // A binary template takes priority over the HTML editor path.
            if (dr1["DocFile"] != DBNull.Value)
            {
                if (Export((int)dt.Rows[0]["SwiadectwoID"], docFile)) return RodzajSwia.dok;
                else return RodzajSwia.brak;
            }
            #region ladowanie HTML
            // The editor is shown even when no template ID is present. It is attached to the
            // parent of MdiParent, not to MdiParent itself.
            MDIChildHtmlEdit edytor = MDIChildHtmlEdit.Instance();

            edytor.MdiParent = MdiParent.MdiParent;
            edytor.Show();

            // A null SwiadectwoID converts to an empty string, so the load is skipped and the
            // method ends with brak.
            if (dt.Rows[0]["SwiadectwoID"].ToString() != "")
                if (edytor.WczytajSwiadectwoZBazy((int)dt.Rows[0]["SwiadectwoID"]))
                    return RodzajSwia.html;

            #endregion ladowanie HTML
            return RodzajSwia.brak;
        }
        #endregion func
    }
}
