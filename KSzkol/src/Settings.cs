namespace KSzkol
{
    /// <summary>
    /// The program's settings as mod_swiadectwa and mod_szkol read them: Settings.Main.Drukuj is the
    /// print mode, where "XDoc" also writes the .docx copy that CDocx prints from.
    /// </summary>
    static class Settings
    {
        public static Properties.Settings Main
        {
            get { return Properties.Settings.Default; }
        }
    }
}
