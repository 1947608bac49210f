namespace Microsoft.Office.Interop.Excel {

    /// <summary>Represents a cell, a row, a column or a selection of cells. Only the type is embedded: no member of it is called.</summary>
    [global::System.Runtime.InteropServices.GuidAttribute("00020846-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface Range {
    }

}
