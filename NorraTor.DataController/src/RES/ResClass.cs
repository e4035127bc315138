namespace NorraTor.RES
{
    /// <summary>
    /// Marks the assembly that carries the program's embedded data files (NorraTor.RES.*).
    /// </summary>
    public class ResClass
    {
    }
}
