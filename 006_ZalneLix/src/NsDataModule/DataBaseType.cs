namespace NsDataModule
{
/// <summary>some data objects that we support.</summary>
public enum DataBaseType
{
    /// <summary>
    /// Values keep their declared order, Sql being 0, if stored as numbers.
    /// </summary>
    Sql, OleDb, Odbc, Asa
};
}
