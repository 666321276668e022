namespace ThermoMaster.Database.Operator
{
    // SKELETON: to be completed.
    class SqliteOperator
    {
    }
}
