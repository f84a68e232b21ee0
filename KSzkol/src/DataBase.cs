using LORBEVIO;

namespace KSzkol
{
    /// <summary>
    /// The program's one database, set at start (Program.Main); read as DataBase.Basic, or as Basic
    /// after "using static KSzkol.DataBase;".
    /// </summary>
    static class DataBase
    {
        public static CAbstractDataBase Basic;
    }
}
