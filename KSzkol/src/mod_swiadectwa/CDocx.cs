/*
 * Fills a Word template with one trainee's certificate data and sends the result to the printer.
 * Both methods load the fixed template docFile. Drukuj replaces placeholder tokens with values
 * read from PodmienDane, which must already be filled, saves a copy named after the trainee number
 * into the folder plik and prints that copy; DrukujWzor prints the template as loaded. Any failure
 * in loading, replacing, saving or starting the print ends in a message box instead of an
 * exception.
 */
using System;
using Novacode;
using System.Windows.Forms;
using System.Diagnostics;
namespace KSzkol.mod_swiadectwa
{
    class CDocx
    {
        /// <summary>
        /// A single temp.docx in the executable's folder; DrukujWzor also saves back over it.
        /// </summary>
        public static string docFile = System.Windows.Forms.Application.StartupPath  + "\\temp.docx";

        public static void Drukuj(string plik)
        {
            try {
                using (DocX document = DocX.Load(docFile)) {
                    // Each pair is a placeholder token and its replacement; dates use the pattern
                    // dd.MM.yyyy, two-digit day and month and four-digit year joined by dots.
                    var lista = new string[][] {
                        new string[] { "{SZKOLENIENR}", PodmienDane.SzkolenieNr },
                        new string[] { "{NAZWASZKOLENIA}", PodmienDane.NazwaSzkolenia},
                        new string[] { "{FIRMA_SZKOL}", PodmienDane.Firma },
                        new string[] { "{DATA_ROZ}", PodmienDane.DataS.ToString("dd.MM.yyyy")},
                        new string[] { "{DATA_KON}", PodmienDane.DataE.ToString("dd.MM.yyyy")},
                        new string[] { "{DATA_WYS}", PodmienDane.DataWys.ToString("dd.MM.yyyy")},
                        new string[] { "{DATA_WAZ}", PodmienDane.DataKon.ToString("dd.MM.yyyy")},
                        new string[] { "{KURSANTNR}", PodmienDane.KursantNr },
                        new string[] { "{IMIE}", PodmienDane.Imie },
                        new string[] { "{NAZWISKO}", PodmienDane.Nazwisko },
                        new string[] { "{FIRMA_KLIENTA}", PodmienDane.FirmaKlienta },

                        new string[] { "{DATA_UR}", PodmienDane.DataUr.ToString("dd.MM.yyyy")},
                        new string[] { "{MIEJSCE_UR}", PodmienDane.MiejsceUr },
                        new string[] { "{WOJEWODZTWO_UR}", PodmienDane.WojewodztwoUr },
                };
                    // Tokens run in the outer loop, so a value put in by an earlier token is
                    // scanned by the later ones: a course name containing {IMIE} would get the
                    // first name as well.
                    foreach (var item in lista) {
                        foreach (var p in document.Paragraphs) {
                            p.ReplaceText(item[0], item[1]);
                        }
                    }
                    // Slashes in the trainee number would read as folder separators, so they
                    // become dashes: KursantNr 12/2 gives the file 12-2.docx in the folder plik.
                    string nowypl = plik + "\\" + PodmienDane.KursantNr.Replace("/", "-") + ".docx";
                    document.SaveAs(nowypl);


                    ProcessStartInfo info = new ProcessStartInfo(nowypl);
                    info.Verb = "Print";
                    info.CreateNoWindow = true;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    // Mono runs no shell verb on Linux; there the file goes to the print command, lpr,
                    // with the path's separators as Linux writes them.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        info = new ProcessStartInfo("lpr", "\"" + nowypl.Replace('\\', '/') + "\"") { UseShellExecute = false };
                    // Starting the process only launches printing; the method does not wait for
                    // the job to finish.
                    System.Diagnostics.Process.Start(info);
                }
            }
            catch (Exception ex) {
                MessageBox.Show("Wzór świadectwa nie jest poprawny. Plik powinien być zapisany z rozszerzeniem .docx. Aby wydrukować świadectwo zamień zapisz jego wzór w odpowiednim formacie.\r\n\r\n" + ex.Message, "Błąd odczytu pliku");
            }

        }

        public static void DrukujWzor(string plik)
        {
            try {
                using (DocX document = DocX.Load(docFile)) {
                    // The template is written back through DocX before it is printed, so the
                    // printed file is the one DocX saved.
                    document.SaveAs(docFile);
                    ProcessStartInfo info = new ProcessStartInfo(docFile);
                    info.Verb = "Print";
                    info.CreateNoWindow = true;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    // Mono runs no shell verb on Linux; there the file goes to the print command, lpr,
                    // with the path's separators as Linux writes them.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        info = new ProcessStartInfo("lpr", "\"" + docFile.Replace('\\', '/') + "\"") { UseShellExecute = false };
                    System.Diagnostics.Process.Start(info);
                }
            }
            catch (Exception ex) {
                // The message says the template must be saved as .docx, then gives the exception
                // text after a blank line.
                MessageBox.Show("Wzór świadectwa nie jest poprawny. Plik powinien być zapisany z rozszerzeniem .docx. Aby wydrukować świadectwo zamień zapisz jego wzór w odpowiednim formacie.\r\n\r\n" + ex.Message, "Błąd odczytu pliku");
            }

        }
    }
}
