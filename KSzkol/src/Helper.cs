using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Security.Cryptography;

using System.Web;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using System.Globalization;

using LORBEVIO;
using static KSzkol.DataBase;
namespace KSzkol
{
    class Helper
    {
        public static string ConnString
        {
            get
            {
                return Properties.Settings.Default.KSzkolConnectionStringCe;
            }
        }
        public static bool SzkolKlientRowUsun(string KursantNr)
        {
            string sql = "DELETE FROM [SzkolKlienta] WHERE ([KursantNr] = @KursantNr)";
            Command command = new Command(sql);
            command.AddParameter("@KursantNr", SqlDbType.NVarChar, KursantNr);
            
            // execute the command
            int result = Basic.ExecuteNonQuery(command);
            // Only exactly one deleted row counts as success; zero rows, or several rows sharing
            // the KursantNr, both return false, although every matching row is still deleted.
            if (result == 1)
                // success!
                return true;
            // failure
            return false;
        }
        public static bool KursantowDemo()
        {
            string sql = "SELECT MAX( [KlientID] ) FROM [Klienci]";
            Command command = new Command(sql);
            object obj = Basic.ExecuteScalar(command);
            // An empty Klienci table gives DBNull, which counts as room for more trainees.
            if ( (obj == null) || (obj == DBNull.Value) )
                return true;
            // The demo limit is read from the highest KlientID, not a row count, so deleted
            // clients do not free up places. At a maximum of 45 the warning shows 45.
            if ((int)obj < 40)
                return true;
            else if ((int)obj < 50)
            {
                // The number shown is the current highest ID, not the number of places left.
                MessageBox.Show("Posostało " + obj.ToString() + " możliwych do wprowadzenia kursantów w wersji demo.");
                return true;
            }
            return false;
        }

        #region GetCountryList
        // pobiera listę krajów do comboboxa
        private static DataTable tabCou = null;
        public static void GetCountryList(ComboBox cBox)
        {
            // The table is built once and cached for the whole process; both overloads share it,
            // so whichever runs first fills it.
            if (tabCou == null)
            {
                tabCou = new DataTable("Countries");
                tabCou.Columns.Add(new DataColumn("Value", System.Type.GetType("System.String")));
                tabCou.Columns.Add(new DataColumn("Text", System.Type.GetType("System.String")));

                List<string> lstEnglishNames = new List<string>();
                // Get a list of the specific cultures available on the target computer.
               
                
                CultureInfo[] info = CultureInfo.GetCultures(CultureTypes.SpecificCultures
                    | CultureTypes.InstalledWin32Cultures);
                // We only want RegionInfo from CultureInfo.
                foreach (CultureInfo cultures in info)
                {
                    try
                    {
                        // Cultures whose LCID cannot give a RegionInfo are skipped by the empty
                        // catch.
                        RegionInfo country = new RegionInfo(cultures.LCID);

                        // Several cultures map to one region (for example en-US and es-US), so
                        // duplicates are dropped by English name.
                        if (!lstEnglishNames.Contains(country.EnglishName))
                        {
                            lstEnglishNames.Add(country.EnglishName);
                            // Country.TwoLetterISORegionName is what should be used
                            // in prep for culture support in ASP .NET 2.
                            // For Right-to-Left countries, ComboBox.RightToLeft = RightToLeft.Yes.
                            // Country.DisplayName refers to translated Country name.
                            // Codes are kept in lower case, as the country column's default 'pl';
                            // Mono matches a selected value exactly.
                            tabCou.Rows.Add(new Object[] 
                                { country.TwoLetterISORegionName.ToLower(),
                                country.DisplayName + "   ("+country.NativeName+")"
                                });
                        }
                    }
                    catch { }
                }
            }
 
            // Clearing Items before a DataSource is set avoids the exception raised when Items are
            // changed on a bound list.
            cBox.Items.Clear();
            {

                BindingSource bs = new BindingSource();
                bs.DataSource = tabCou;
                bs.Sort = "Text";
                cBox.DataSource = bs;
                cBox.ValueMember = "Value";
                cBox.DisplayMember = "Text";
                // Leaves nothing selected if "pl" is absent from the table.
                cBox.SelectedValue = "pl";
            }
        }
        public static void GetCountryList(RibbonComboBox cBox)
        {
            if (tabCou == null)
            {
                tabCou = new DataTable("Countries");
                tabCou.Columns.Add(new DataColumn("Value", System.Type.GetType("System.String")));
                tabCou.Columns.Add(new DataColumn("Text", System.Type.GetType("System.String")));

                List<string> lstEnglishNames = new List<string>();
                // Get a list of the specific cultures available on the target computer.


                CultureInfo[] info = CultureInfo.GetCultures(CultureTypes.SpecificCultures
                    | CultureTypes.InstalledWin32Cultures);
                // We only want RegionInfo from CultureInfo.
                foreach (CultureInfo cultures in info)
                {
                    try
                    {
                        RegionInfo country = new RegionInfo(cultures.LCID);

                        if (!lstEnglishNames.Contains(country.EnglishName))
                        {
                            lstEnglishNames.Add(country.EnglishName);
                            // Country.TwoLetterISORegionName is what should be used
                            // in prep for culture support in ASP .NET 2.
                            // For Right-to-Left countries, ComboBox.RightToLeft = RightToLeft.Yes.
                            // Country.DisplayName refers to translated Country name.

                            tabCou.Rows.Add(new Object[] 
                                { country.TwoLetterISORegionName.ToLower(),
                                country.DisplayName + "   ("+country.NativeName+")"
                                });
                        }
                    }
                    catch { }
                }
            }
 
 
            {
                BindingSource bs = new BindingSource();
                bs.DataSource = tabCou;
                bs.Sort = "Text";
                tabCou.DefaultView.Sort = "Text";
                // The loop below walks the sorted default view, so the Ribbon list is alphabetical.
                int positionPL = 0;
                // the following is done to have polish at the front of combo box
                foreach (DataRowView dr in tabCou.DefaultView)
                {
                    RibbonButton combItem = new RibbonButton();
                    combItem.Text = dr["Text"].ToString();
                    combItem.Value = dr["Value"].ToString();
                    // Polska is found by its code, whatever the display language of the machine; if
                    // no row matches, positionPL stays 0 and the first item is selected.
                    if (combItem.Value == "pl")
                        positionPL = cBox.DropDownItems.Count;
                    cBox.DropDownItems.Add(combItem);
                }
                // Throws if no culture produced a region, because DropDownItems is then empty.
                cBox.SelectedItem = cBox.DropDownItems[positionPL];
            }
        }
        #endregion



        public static DateTime ToShortDateString(DateTime dt)
        {
            // Returns a DateTime at midnight with the same Kind dropped to Unspecified, despite
            // the string-like name.
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        }
        public static Color BackColor
        {
            get
            {
                return Color.FromArgb(220, 235, 255);
            }
        }

        #region Plik
        //http://stackoverflow.com/questions/2166153/easiest-way-to-get-file-title-in-c-sharp
        private static string nazwaProgramu = "";
        
        public static string FileTitle()
        {
            // The title is cached after the first successful lookup; the fallback "KSzkol" is
            // returned without caching, so the lookup is retried next time.
            if (nazwaProgramu != "")
                return nazwaProgramu;
            try
            {
                var executingAssembly = typeof(MDIMain).Assembly;
                foreach (var attribute in Attribute.GetCustomAttributes(executingAssembly))
                {
                    if (attribute.GetType() == typeof(System.Reflection.AssemblyTitleAttribute))
                    {
                        nazwaProgramu = ((AssemblyTitleAttribute)attribute).Title;
                        return nazwaProgramu;
                    }
                }
            }
            catch { }
            return "KSzkol";
        }
        #endregion
        /// <summary>
        /// Read once, at first use of Helper; throws if the file version string is not in dotted
        /// numeric form.
        /// </summary>
        public static Version fileVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);

    }
}
